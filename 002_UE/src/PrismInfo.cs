/*
 * Models a prism target whose damage taken, hp, grows toward basicInfo.hp and is shown as a fill
 * bar. Init builds the cycle of tags and effect indexes from the configured codes. Setting ObjG
 * through SetPrism spawns the bar and effect, and only then can SetDamage and AddPower run, since
 * both use image and peff. ToAction moves to the next tag after at least one counted move, lets
 * each registered PowerCrystalInfo react, and raises OnChangeTarget. Reaching full fill marks the
 * prism dead, after which new damage, power and tag changes are ignored.
 */
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using LitJson;
using System.Linq;
using UnityEngine.UI;
using System;
using UnityEngine.Events;
using Debug = UnityEngine.Debug;

/// <summary>
/// 棱镜 服务员
/// </summary>
public class PrismInfo
{
    /// <summary>
    /// 棱镜 血量
    /// </summary>
    private float hp;
    //传递的 参数
    public UE.UnityEvent<PrismInfo> OnDamageEvent = new UE.UnityEvent<PrismInfo>();
    public PrismBasicInfo basicInfo;
    public List<ElementInfo> randomEles=new List<ElementInfo>();
    private List<int> codeIndexs = new List<int>();
    private List<string> tags= new List<string>();
    public List<PowerCrystalInfo> powerCrysInfos = new List<PowerCrystalInfo>();
    private TaskInfo taskInfo;
    private PrismEffect peff;
    private GameObject objG;
    public List<MapIndex> allCodes = new List<MapIndex>();
    private int indexCur;
    public Image image;
    /// <summary>
    /// Starts true, so the prism ignores all input until Init runs.
    /// </summary>
    private bool isDied= true;
    /// <summary>
    /// 当前方向
    /// </summary>
    public UE.UnityEvent<int> OnChangeTarget= new UE.UnityEvent<int>();
    /// <summary>
    /// Remaining amount, floored at zero: basicInfo.hp 10 with hp 12 gives 0.
    /// </summary>
    public float leftHp {
        get {
            return this.basicInfo.hp - hp > 0 ? this.basicInfo.hp - hp : 0;
        }
    }
    /// <summary>
    /// 当前的棱镜
    /// </summary>
    public GameObject ObjG
    {
        get { return this.objG; }
        set {
            this.objG = value;
            Transform ts = ResourceManager.Instance.pool.Spawn(ResourceManager.CreateAndSetTheUi(null, "Canvas_BossHp"));
            ts.SetParent(objG.transform);
            ts.transform.localScale = new Vector3(ts.transform.localScale.x, ts.transform.localScale.y * 0.5f, ts.transform.localScale.z);
            ts.localPosition = new Vector3(0, -0.65f, -0.1f);
            image = ts.transform.Find("Image_HP").GetComponent<Image>();
            ts.transform.Find("Image_NumBG").gameObject.SetActive(false);
            // The bar starts empty because it shows damage taken, not health left.
            image.fillAmount = 0;
            peff = this.objG.transform.GetComponentInChildren<PrismEffect>();
            // Uses codeIndexs[indexCur] as in ToAction, so the initial effect matches TagCur.
            peff.SetEffect(codeIndexs[indexCur], true);
        }
    }
    /// <summary>
    /// 获取当前的 方向
    /// </summary>
    public string TagCur
    {
        get { return tags[indexCur]; }
    }
    /// <summary>
    /// 初始化 方法
    /// </summary>
    public void Init(TaskInfo info,PrismBasicInfo binfo)
    {
        taskInfo = info;
        basicInfo = binfo;
        for (int i = 0; i < binfo.randCodes.Length; i++)
        {
            randomEles.Add(CSVDataInfo.EleInfo.FirstOrDefault(item => item.code == binfo.randCodes[i]));
            //获取 方向
            tags.Add(randomEles[i].tag);
            // Codes are parsed as integers and shifted to zero-based effect indexes: code "3"
            // gives 2.
            codeIndexs.Add(int.Parse(binfo.randCodes[i]) - 1);
        }
        isDied = false;
    }
    /// <summary>
    /// 设置棱镜 设置图片
    /// </summary>
    public void SetPrism(UnityEngine.Vector3 pos)
    {
        string path = "Prefabs/Boss/Prism";
        // Assigning ObjG runs its setter, so Init must already have filled codeIndexs.
        ObjG = ResourceManager.Instance.pool.Spawn(Resources.Load<Transform>(path)).gameObject;
        ObjG.transform.position = pos;
    }
    public void AddCode(int m, int n)
    {
        allCodes.Add(new MapIndex(m, n));
    }
    /// <summary>
    /// 对其伤害 自动会进行切换值 受到伤害的值
    /// </summary>
    public void SetDamage(ElementInfo info, UnityEngine.Vector3 pos)
    {
        if (!IsActive())
        {
            return;
        }
        //造成伤害的 属性不是 棱镜的属性
        if (info.tag != TagCur)
        {
            return;
        }
        GameManager.Instance.AddDestoryMirrorCount(1);
        // hp rises at once, but the bar, death check and events wait for the 0.4 s effect to
        // arrive; a second hit during the flight already sees the raised hp.
        hp++;
        Transform glow=ResourceManager.Instance.GetEffect(GetTailEffectName(info.tag), null, pos).gameObject.AddComponent<SelfDestroy>().SetDestoryTime(0.5f).transform;
        glow.DOMove(this.ObjG.transform.position + UnityEngine.Vector3.back, 0.4f).OnComplete(() =>
        {
            image.fillAmount = UnityEngine.Mathf.Clamp01( hp / basicInfo.hp);
            //判断 是否杀死
            if (image.fillAmount == 1)
            {
                isDied = true;
                peff.SetCompleteState();
            }
            // Called once per hit, including the hit that fills the bar.
            taskInfo.SubmitTask(basicInfo.eleInfo);
            //处理攻击状态
            OnDamageEvent.Invoke(this);
            peff.PlayFaGuang();
            taskInfo.TaskProcessEvent.Invoke(image.fillAmount);
        });
    }
    public void AddPower(int power)
    {

        if (!IsActive())
        {
            return;
        }
        // Unlike SetDamage, power is applied at once with no tag check and no effect.
        hp += power;
        image.fillAmount = UnityEngine.Mathf.Clamp01(hp / basicInfo.hp);
        //判断 是否杀死
        if (image.fillAmount == 1)
        {
            isDied = true;
            peff.SetCompleteState();
        }
        // One SubmitTask call per point: power 4 submits four times; zero or negative power
        // submits none.
        for(int i = 0; i < power;i++)
        {
            taskInfo.SubmitTask(basicInfo.eleInfo);
        }
        //处理攻击状态
        OnDamageEvent.Invoke(this);
        peff.PlayFaGuang();
        taskInfo.TaskProcessEvent.Invoke(image.fillAmount);
    }
    private int moveStepCount;
    public void OnMoveOneStep(TaskInfo info)
    {
        moveStepCount++;
    }
    /// <summary>
    /// 消除之后台 进行 转色
    /// </summary>
    public void ToAction()
    {
        if (!IsActive()) {
            return;
        }
        //移动次数为0
        if (moveStepCount==0)
        {
            return;
        }
        //变换 特效
        if (indexCur+1>= tags.Count)
        {
            indexCur = 0;
        }
        else
        {
            indexCur++;
        }

        peff.SetEffect(codeIndexs[indexCur],true);
        moveStepCount = 0;
        // Each crystal either keeps its charge, if it gained since the last rotation, or loses
        // one.
        for (int i = 0; i < powerCrysInfos.Count; i++)
        {
            powerCrysInfos[i].ToAction();
        }
        OnChangeTarget.Invoke(indexCur);
    }
    public void SetObsEffect(bool isChange,UnityEngine.Vector3 pos,UnityAction action=null)
    {
    }
    /// <summary>
    /// 是否还俗 活着？
    /// </summary>
    /// <returns></returns>
    public bool IsActive()
    {
        if (isDied)
        {
            return false;
        }
        return true;
    }
    public static string GetTailEffectName(string tag_)
    {
        // The tag argument is ignored; every tag gets the same trail effect name.
        return "eff_tuowei_xing";
    }
}
