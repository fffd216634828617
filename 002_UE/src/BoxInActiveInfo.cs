/*
 * Sets up one gift box on an activity map. The box object's name, read up to its first '_', gives
 * the stage index, which together with the map index forms the stage key looked up in the gift
 * config. Boxes already taken are hidden. Other boxes get a BoxInActiveOnMapUiManager child,
 * created from a resource when missing, and it is given the config index and gift key.
 */
using System.Linq;

/// <summary>
/// 通过获取关卡中的信息处理活动奖励的界面
/// </summary>
public class BoxInActiveInfo : BoxOrigionOnMapManager
{
    /// <summary>
    /// 是否已经被获取了
    /// </summary>
    private bool _hasGet;

    /// <summary>
    /// 传入地图的类型-------并且设置关卡
    /// </summary>
    /// <param name="mapId"></param>
    public void Init(int mapId)
    {
        // The box registers under its name only once, so calling Init again adds no duplicate.
        if (!CommonTools.BoxPlaceDictionary.ContainsKey(name)) CommonTools.BoxPlaceDictionary.Add(name, this);

        var tempStrings = name.Split('_');

        //这个箱子的关卡
        var openBoxLevel = ActiveLevelTools.ActiveLevelNow(mapId, tempStrings[0]);

        //这里需要和设置的内容相同
        var thisOpenInfomation = CSVDataInfo.GiftBoxAfterLevelInfor.FirstOrDefault(l => l.GiftLockLevel == openBoxLevel);
        if (thisOpenInfomation == null) return;

        var keyForGift = thisOpenInfomation.KeyForGiftHadGotten;

        _hasGet = DataEncryption.Get<int>(keyForGift) == 1;

        var boxUi = transform.GetComponentInChildren<BoxInActiveOnMapUiManager>();

        //如果已经获得了---------就不显示出来了
        if (_hasGet)
        {
            if (boxUi != null) boxUi.gameObject.SetActive(false);
            return;
        }

        // Giftld is read as 1-based: 3 becomes row index 2, while 0 stays 0.
        var giftIndex = thisOpenInfomation.Giftld > 0 ? thisOpenInfomation.Giftld - 1 : thisOpenInfomation.Giftld;

        //为了兼容旧版本
        if (boxUi == null)
        {
            boxUi = ResourceManager.CreateAndSetTheUi<BoxInActiveOnMapUiManager>(transform, "Active_BoxObjectOnMapUiManagerGamebject");
            boxUi.Init(giftIndex, keyForGift);
            return;
        }

        boxUi.Init(giftIndex, keyForGift);
    }
}
