/*
 * Supplies the data holders TaskInfo builds and reads: per-task counters, a weighted random picker
 * for level codes, the shared table linking element types to codes and tags, boss, prism and
 * treasure-box settings, event subclasses, and teleport-point pairing. LvlInfoForRandom,
 * RelationInfo, BoxInformation and TransmitInfo parse their own inputs; the rest are plain field
 * bags that TaskInfo fills.
 */
using System.Collections.Generic;
using System;
using System.Linq;
using Random = UnityEngine.Random;

public class TaskKeyValuePair
{
    public string key;
    public ElementInfo eleInfo;
    /// <summary>
    /// Remaining amount, lowered one at a time by TaskInfo.ChangeTask.
    /// </summary>
    public int taskCount;
    /// <summary>
    /// Starting amount, summed as the denominator of the progress fraction.
    /// </summary>
    public int taskCount_total;
}

/// <summary>
/// 随机 过滤相同的随机code
/// </summary>
public class LvlInfoForRandom
{
    private string[] codes;

    private string[] p;

    private float[] p_f;

    /// <summary>
    /// The last code returned, compared against new rolls when isLimit is set.
    /// </summary>
    private string oldCode;

    public LvlInfoForRandom(string[] codes_, string[] p_)
    {
        codes = codes_;
        p = p_;
        // Weights line up with codes by position and are read as fractions of 100.
        p_f = new float[p.Length];

        for (int i = 0; i < p.Length; i++)
        {
            p_f[i] = float.Parse(p[i]);
        }
    }

    public string GetRandomCode(bool isLimit = true)
    {
        // The integer Random.Range excludes its upper bound, so rolls run from 1 to 120.
        int randIndex = IndexOfRoll(Random.Range(1, 121));

        // With isLimit set, a code equal to the previous result is rerolled, so the same code is
        // not returned twice in a row unless no roll can give another code.
        if (isLimit && oldCode == codes[randIndex] && Enumerable.Range(1, 120).Any(roll => codes[IndexOfRoll(roll)] != oldCode))
        {
            return GetRandomCode(true);
        }

        oldCode = codes[randIndex];
        return codes[randIndex];
    }

    private int IndexOfRoll(int roll)
    {
        // Walks the cumulative weights: with weights 0.5 and 0.5, a roll of 30 (≤ 50) gives index
        // 0 and a roll of 75 (≤ 100) gives index 1.
        float sum = 0;
        for (int i = 0; i < p_f.Length; i++)
        {
            sum += p_f[i];
            if (roll <= sum * 100)
            {
                return i;
            }
        }
        // Rolls above every cumulative bound, e.g. 110 when the weights sum to 1, fall back to
        // index 0.
        return 0;
    }
}

/// <summary>
/// 关卡环境的配置
/// </summary>
public class RelationInfo
{
    /// <summary>
    /// Both tables are keyed by element type, and their lists are aligned by position, so the same
    /// index gives a matching code and tag.
    /// </summary>
    public Dictionary<string, List<string>> codesDic = new Dictionary<string, List<string>>();
    public Dictionary<string, List<string>> tagsDic = new Dictionary<string, List<string>>();

    public RelationInfo(ElementRelationInfo relcodes, ElementRelationInfo reltags)
    {
        char cs = '|';
        codesDic.Add(EleType.normal, relcodes.Normal.Split(cs).ToList()); codesDic.Add(EleType.h, relcodes.H.Split(cs).ToList());
        codesDic.Add(EleType.v, relcodes.V.Split(cs).ToList()); codesDic.Add(EleType.popping, relcodes.Popping.Split(cs).ToList());
        codesDic.Add(EleType.paint, relcodes.Paint.Split(cs).ToList()); codesDic.Add(EleType.add5, relcodes.Add5.Split(cs).ToList());
        // Rainbow has a single code and a single tag rather than a '|' list.
        codesDic.Add(EleType.rainbow, new List<string>() { relcodes.rainbow });


        tagsDic.Add(EleType.normal, reltags.Normal.Split(cs).ToList()); tagsDic.Add(EleType.h, reltags.H.Split(cs).ToList());
        tagsDic.Add(EleType.v, reltags.V.Split(cs).ToList()); tagsDic.Add(EleType.popping, reltags.Popping.Split(cs).ToList());
        tagsDic.Add(EleType.paint, reltags.Paint.Split(cs).ToList()); tagsDic.Add(EleType.add5, reltags.Add5.Split(cs).ToList());
        tagsDic.Add(EleType.rainbow, new List<string>() { reltags.rainbow });

    }
}
public class BossBasicInfo
{
    public bool isActive;
    public ElementInfo eleInfo;
    public int hp;
    public List<ElementInfo> removeBossCodes = new List<ElementInfo>(); //消除的解放boss依赖的元素
    /// <summary>
    /// Filled from the middle segment of the level's removeBossCode field.
    /// </summary>
    public int setRBCteps;
    public List<ElementInfo> bossObs = new List<ElementInfo>();       //boss干扰的元素
    /// <summary>
    /// One entry per '|' value in the second segment of the level's bossObs field.
    /// </summary>
    public int[] setObsCount;
    public int p_desSpec;
}

public class PrismBasicInfo
{
    public bool isActive;
    public string[] randCodes;
    /// <summary>
    /// TaskInfo truncates this to an int when it uses it as the prism task count.
    /// </summary>
    public float hp;
    public ElementInfo eleInfo;
}
public class BoxInformation
{
    public bool IsBoxDrop;
    public bool IsBoxDropHadGotten;
    public bool IsBoxStar;
    public bool IsBoxStarHadGotten;
    /// <summary>
    /// 如果存在星星宝箱，在星星宝箱里的index
    /// </summary>
    public int IndexOfBoxStar;
    public string BoxStar;
    public string BoxDrop;
    public List<string> BoxDrops;
    public List<string> BoxStars = new List<string>();
    public string BoxLevel;

    public BoxInformation(LvlInfo levInfo)
    {
        BoxLevel = levInfo.x;
        BoxStar = levInfo.BoxStar;
        // An empty or null star-box field means the level has no star box.
        IsBoxStar = !string.IsNullOrEmpty(BoxStar);
        if (IsBoxStar)
        {
            BoxStars = CommonTools.GetStarBoxInfoList(BoxStar);//Box星参数
            // When the list has more than three entries and starts with "77", the box counts as
            // taken only if both the stored flag for the key built from entries 1 and 2 and the
            // box's own stored flag equal 1.
            if (BoxStars.Count > 3)
            {
                if (BoxStars[0] == "77")
                {
                    string classid = BoxStars[1];
                    string indexofID = BoxStars[2];
                    string curKey = CommonTools.GetImageNameKeyForWallerPaper(classid, indexofID);
                    bool isPerfectLock = DataEncryption.Get<int>(curKey, 0) == 1;
                    bool isBoxStarHadGotten = DataEncryption.Get<int>(CommonTools.GetBoxKey(levInfo.x + BoxStar), 0) == 1;
                    IsBoxStarHadGotten = isPerfectLock && isBoxStarHadGotten;
                }
                else
                {
                    IsBoxStarHadGotten = DataEncryption.Get<int>(CommonTools.GetBoxKey(levInfo.x + BoxStar), 0) == 1;
                }
            }
            else
            {
                IsBoxStarHadGotten = DataEncryption.Get<int>(CommonTools.GetBoxKey(levInfo.x + BoxStar), 0) == 1;
            }
            // The last list entry is one-based: a final value of 3 gives index 2.
            IndexOfBoxStar = int.Parse(BoxStars[BoxStars.Count - 1]) - 1;//宝箱下标
        }
        BoxDrop = levInfo.BoxDrop;
        IsBoxDrop = !string.IsNullOrEmpty(BoxDrop);
        if (IsBoxDrop)
        {
            IsBoxDropHadGotten = DataEncryption.Get<int>(CommonTools.GetBoxKey(levInfo.x + BoxDrop), 0) == 1;
            BoxDrops = CommonTools.GetBoxInfoList(BoxDrop);
        }
    }
    /// <summary>
    /// Builds drop-box data only, so the star-box fields keep their defaults.
    /// </summary>
    public BoxInformation(string level, string boxDrop)
    {
        BoxLevel = level;
        BoxDrop = boxDrop;
        IsBoxDrop = !string.IsNullOrEmpty(boxDrop);
        if (IsBoxDrop)
        {
            IsBoxDropHadGotten = DataEncryption.Get<int>(CommonTools.GetBoxKey(level + boxDrop), 0) == 1;
            BoxDrops = CommonTools.GetBoxInfoList(boxDrop);
        }
    }
}
namespace UE
{
    /// <summary>
    /// TaskInfo creates all its events from these subclasses.
    /// </summary>
    public class UnityEvent<T> : UnityEngine.Events.UnityEvent<T>
    {

    }

    public class UnityEvent<T, T1> : UnityEngine.Events.UnityEvent<T, T1>
    {

    }

    public class UnityEvent<T, T1, T2> : UnityEngine.Events.UnityEvent<T, T1, T2>
    {

    }
}
public class TransmitInfo
{
    bool isActive = false;
    public Dictionary<MapIndex, MapIndex> transmitDic = new Dictionary<MapIndex, MapIndex>();

    private Dictionary<string, MapIndex> allPoints = new Dictionary<string, MapIndex>();

    public void AddEnterOutInfo(string key, int x, int y)
    {
        allPoints.Add(key, new MapIndex(x, y));
    }

    public void Init()
    {
        isActive = true;
        foreach (var item in allPoints)
        {
            // The first two characters are the main key, and the third, if any, is a pairing sign
            // that defaults to "a": "69b" has main key "69" and sign "b".
            string main_key = item.Key.Substring(0, 2);
            string sign = item.Key.Length == 2 ? "a" : item.Key.Substring(2, 1);
            if (main_key == "69")
            {
                // Each point with main key "69" is paired with another point that has the same
                // sign; if none exists, the value is the default MapIndex. Init must run after
                // every AddEnterOutInfo call.
                var value = allPoints.FirstOrDefault(v => (v.Key.Length == 2 ? "a" : v.Key.Substring(2, 1)) == sign && v.Key != item.Key).Value;
                AddKP(item.Value, value);
            }
        }
    }
    private void AddKP(MapIndex key, MapIndex value)
    {
        // When two keys share a position, the first pairing is kept.
        if (!transmitDic.ContainsKey(key))
        {
            transmitDic.Add(key, value);
        }
    }
    public MapIndex GetEnterPoint(MapIndex key)
    {
        if (transmitDic.ContainsKey(key))
        {
            return transmitDic[key];
        }
        else
        {
            UnityEngine.Debug.LogWarning("error GetOutPoint");
            // An unknown entry logs a warning and returns the default MapIndex.
            return default(MapIndex);
        }
    }
    public MapIndex GetOutPoint(MapIndex value)
    {
        // A reverse lookup by coordinates that returns the default key when no entry matches.
        return transmitDic.FirstOrDefault(item => item.Value.x == value.x && item.Value.y == value.y).Key;

    }
}
