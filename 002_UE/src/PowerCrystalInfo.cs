/*
 * Tracks one crystal's charge and shows it on a spawned text label. Gains come through AddPower;
 * each prism colour change reaches ToAction, which costs one charge unless a gain arrived since
 * the previous change. ToReleasePower either clears the charge or sends it to the prism with a
 * flying effect, comparing the element set by Init with the prism's tag. ObjG must be set before
 * AddPower, which writes to numText.
 */
using UnityEngine;
using DG.Tweening;
using LitJson;
using Debug = UnityEngine.Debug;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// 水晶石 类 每个水晶石 都有其自己的 数据结构
/// </summary>
public class PowerCrystalInfo
{
    #region 属性
    /// <summary>
    /// 总的能量
    /// </summary>
    private int power;
    public int Power
    {
        get { return this.power; }
    }

    public Text numText;
    #endregion
    #region 方法
    private GameObject objG;
    private ElementInfo eleInfo;
    public void Init(ElementInfo eleInfo_)
    {
        this.power = 0;
        this.eleInfo = eleInfo_;
    }
    public GameObject ObjG
    {
        get { return this.objG; }
        set {
            this.objG = value;
            // Every assignment spawns a new label under the given object.
            Transform ts = ResourceManager.Instance.pool.Spawn( ResourceManager.CreateAndSetTheUi(null, "UIPowerCrystal"));
            ts.SetParent(objG.transform);
            ts.localPosition = new Vector3(0, 0, -0.1f);
            numText = ts.transform.Find("Text").GetComponent<Text>();
           numText.text = 0.ToString();

        }
    }
    /// <summary>
    /// 增加充能
    /// </summary>
    public void AddPower(int count)
    {
        if (power==0 && count > 0)
        {
            // The first charge on an empty crystal counts one extra: AddPower(1) at 0 gives 2.
            count++;
        }
        //在移动结束时 重置
        if (count > 0) addPowerCount++;
        // Clamped at zero: power 2 with count -5 gives 0, not -3.
        this.power = power+ count > 0 ? power +count : 0;
        numText.text = this.power.ToString();
    }
    /// <summary>
    /// 当转色时刻发生下面简单的状态
    /// </summary>
    public void ToAction()
    {
        //比如 收到攻击时 增加+1 数量 但是 移动结束时 会 -1 操作
        if (addPowerCount != 0)
        {
            addPowerCount = 0;
            return;
        }
        //如果 没有收到攻击 则 -1 

        AddPower(-1);

    }
    private void ClearPower()
    {
        // A negative count leaves addPowerCount unchanged, so clearing does not count as a gain.
        AddPower(-power);
    }
    /// <summary>
    /// 开始释放能量 当颜色与棱镜当前颜色一致的时候 开始动画 变为0
    /// </summary>
    public void ToReleasePower()
    {
        //当不是棱镜当前颜色时刻  只是状态改变 为0
        if (eleInfo.tag != GameManager.Instance.taskInfo.prismInfo.TagCur || !GameManager.Instance.taskInfo.prismInfo.IsActive()) {  
            ClearPower();
            return;
        }
        Transform glow= ResourceManager.Instance.GetEffect(PrismInfo.GetTailEffectName(this.eleInfo.tag), null, objG.transform.position).gameObject.AddComponent<SelfDestroy>().SetDestoryTime(0.5f).transform;
        glow.DOMove(GameManager.Instance.taskInfo.prismInfo.ObjG.transform.position + Vector3.back, 0.4f).SetEase(Ease.OutSine).OnComplete(() => {
            // Reads power when the flight ends, so the prism receives whatever charge the crystal
            // holds after the 0.4 s flight.
            GameManager.Instance.taskInfo.prismInfo.AddPower(this.power);
            ClearPower();
        });
    }
    #endregion

    private int addPowerCount;
}
