/*
 * Controls one butterfly lock over a map section whose object name ends in "_n", where n is the
 * lock index. InitLevelLock compares n with the highest index saved under
 * KeyForButterflyLevelLock. Opened sections show their map, closed ones show the butterfly, and a
 * butterfly becomes tappable once _myOpenLevel has any score. A tap opens the unlock panel, whose
 * callback OpenNow saves the index, rewrites saved box and gift keys, plays the open animation,
 * and later animates the section's levels in through StartPlay. EasyTouch events drive the tap and
 * press-scale feedback while the lock is enabled.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;
using UE;
using UnityEngine.UI;
using JetBrains.Annotations;
public class LevelLockManager : MonoBehaviour {
    //需要解锁的关卡物体
    private List<Transform> leveList = new List<Transform>();
    [SerializeField]
    GameObject _mapGameObject; //申请地图物件
    [SerializeField]
    GameObject myLockGameObject;//申请蝴蝶物件
    [SerializeField]
    private GameObject _tapMeAnimation;

    [SerializeField]
    Animator _openAnimator;
    [SerializeField]
    string _myOpenLevel;//对应的open关卡
    Vector3 _origionVector3;//原始设置参数
    bool canOpen = false; //是否可点击
    private ParticleSystem _eff1;
    private ParticleSystem _eff2;

    /// <summary>
    /// Limits the tap-end particle to one play per second.
    /// </summary>
    private bool _isOnly = false;
    public static UnityEvent<string> OnTapEvent = new UnityEvent<string>();
    private void Awake()
    {
        // Registers by object name in a shared dictionary; when two objects share a name, only the
        // first is kept.
        if (!CommonTools.ButterflyPlaceDictionary.ContainsKey(name))
        {
            CommonTools.ButterflyPlaceDictionary.Add(name, this);
        }
    }

    [UsedImplicitly]
    public void InitLevelLock()
    {
        _openAnimator.enabled = false;
        var thislevel = _myOpenLevel;
        //最大关打开 不小于当前的level来作为解锁依据
        //直接使用保存的当前已经开启得最大的关卡
        var lockIndex = int.Parse(name.Split('_')[1]);
        // Returns -1 when nothing is saved, so no lock counts as opened until the first unlock is
        // saved.
        var openedLockIndex = DataEncryption.Get(CommonTools.KeyForButterflyLevelLock, -1);
        // A saved index of 4 treats locks 0 to 4 as opened, while lock 5 stays closed.
        var bl = openedLockIndex >= lockIndex;
        //加上保存的角色都等级都应该高于，等于解锁的level，进行整个地图的显示
        _mapGameObject.SetActive(bl);
        //蝴蝶只有在地图显示为隐藏时候显示否则不显示
        myLockGameObject.SetActive(!bl);
        //小蝴蝶碰撞体
        GetComponent<BoxCollider2D>().enabled = !bl;
        //初始化原始数值
        _origionVector3 = transform.localScale;
        //显示可点击可以主动开启蝴蝶的地图
        _tapMeAnimation.SetActive(false);
        //如果是已经开启的map则退出函数
        if (bl) return;
        //; 表示此Level关卡有新关卡开启，则可以解锁它
        canOpen = (CommonTools.GetTheInfoOfLevel(thislevel) != 0); 
        //如果不可以 很前进行解锁的处理则退出函数
        if (!canOpen) return;

        //获的这个蝴蝶关内的所有关卡物体
        for (var i = 0; i < _mapGameObject.transform.childCount; i++)
        {
            leveList.Add(_mapGameObject.transform.GetChild(i));
        }
        
        _tapMeAnimation.SetActive(canOpen);
    }

    #region UI的显示处理

    /// <summary>
    /// 显示新关卡开放
    /// </summary>
    private void ShowTheUiForUnlockTheMap()
    {
        //刷新显示的的地图的名称
        if (_myOpenLevel == "30")
        {
            LevelManager.Instance.IsCanOpnTheLeadForButtfly = true;
        }
        // OpenNow is passed as the panel callback, so the section opens only when the unlock panel
        // invokes it.
        ShowUnlock(_myOpenLevel, OpenNow);
    }


    public void ShowUnlock(string id,UnityEngine.Events.UnityAction action)
    {
        CommonTools.HumanSound("s_moon_006");
        CommonTools.SetEasyTouchEnable(false);
        // The panel is created under the canvas on first use and reached through its static
        // instance afterwards.
        if (UnlockNextUIManager.instance == null)
        {
            var canvas = CommonTools.GetTheCanvas();
            UnlockNextUIManager uui = ResourceManager.CreateAndSetTheUi<UnlockNextUIManager>(canvas.transform, "ChapterUnlock");
            uui.ShowUnlockNextUI(id,action);
        }
        else
        {
            UnlockNextUIManager.instance.ShowUnlockNextUI(id, action);
        }
    }
    private void OpenNow()
    {
        //先关闭所有的关卡物体
        foreach (var l in leveList)
        {
            l.gameObject.SetActive(false);
        }

        //锁定物件的隐藏地图的显示
        _mapGameObject.SetActive(canOpen);
        //提示物件的显示
        _tapMeAnimation.SetActive(false);
        //小蝴蝶
        myLockGameObject.SetActive(false);
        //碰撞体不可用状态
        GetComponent<BoxCollider2D>().enabled = false;

        //1,保存去已经解锁的蝴蝶关卡的信息
        DataEncryption.Set(CommonTools.KeyForButterflyLevelLock, int.Parse(name.Split('_')[1]));


        //2，需要将所有本应该被取消的宝箱取消
        RemoveAllKeyForOpenButterflyLock();



        //播放获得地点后面的动画
        _openAnimator.enabled = true;

        //播放对应的音效，播放随机的效果
        SoundControl.Instance.PlaySound("SM01_035_SE");
        // StartPlay waits for the first clip's length plus 0.2 s; for example, a 1.5 s clip gives
        // 1.7 s.
        Invoke("StartPlay", _openAnimator.runtimeAnimatorController.animationClips[0].length+0.2f);
    }

    /// <summary>
    /// 处理已经开启了的蝴蝶关卡清除所有的关卡keys
    /// </summary>
    [UsedImplicitly]
    public void RemoveAllKeyForOpenButterflyLock()
    {

        #region 先进行关卡钥匙的清除

        // The key from entry 3 of CollectionForOthersInformation is reset to 0.
        var keyString = CSVDataInfo.CollectionForOthersInformation[3].CollectionKeyForSetInfo;
        DataEncryption.Set(keyString, 0);
	    // Only levels that have a star box or a drop box are checked.
	    var boxInfos = CSVDataInfo.LvlInfo.Where(item =>
		    !string.IsNullOrEmpty (item.BoxStar) || !string.IsNullOrEmpty (item.BoxDrop)).ToList ();
		
        foreach (var boxInfo in boxInfos)
        {
            var box = new BoxInformation(boxInfo);
            var keyforbuttfly = string.Empty;
            var temp = string.Empty;
            if (box.IsBoxDrop)
            {
                keyforbuttfly = CommonTools.GetBoxKey(boxInfo.x + box.BoxDrop);
                temp = box.BoxDrops[0];
            }
            // When a level has both kinds of box, the star box's key and first entry are used,
            // because they are assigned last.
            if (box.IsBoxStar)
            {
                keyforbuttfly = CommonTools.GetBoxKey(boxInfo.x + box.BoxStar);
                temp = box.BoxStars[0];
            }
            //宝箱类型为剧情解锁钥匙的
            if (temp == "78")
            {
                //剧情解锁钥匙的需要判断是否已经解锁了，
                //需要判断level是否小于或等于已经通过的关卡
                if (CommonTools.GetTheLevel(boxInfo.x).x <= CommonTools.GetTheLevel(_myOpenLevel).x)
                {
                    // Boxes of type "78" whose main level number is at most this lock's main
                    // number are marked 1 and their show-animation key is set to 0; branch levels
                    // with that main number count too.
                    DataEncryption.Set(keyforbuttfly, 1);
                    DataEncryption.Set(CommonTools.GetKeyForCollectionButNotShowTheGetAnimation(keyforbuttfly), 0);
                }
            }
        }
        #endregion

        #region 清除礼包的已经领取了的钥匙
        var giftCount = CSVDataInfo.GiftBoxAfterLevelInfor.Count;
        for (var i = 0; i < giftCount; i++)
        {
            var giftHadGotten = CSVDataInfo.GiftBoxAfterLevelInfor[i].KeyForGiftHadGotten;
            var gamobjectHadOpen = CSVDataInfo.GiftBoxAfterLevelInfor[i].KeyForGiftHadOpened;
            // Gift entries whose type contains "78" and whose lock level's main number is at most
            // this lock's get both the gotten key and the opened key set to 1.
            if (CSVDataInfo.GiftBoxAfterLevelInfor[i].GiftType.Contains("78"))
            {
                //剧情解锁钥匙的需要判断是否已经解锁了，
                //需要判断level是否小于或等于已经通过的关卡
                if (CommonTools.GetTheLevel(CSVDataInfo.GiftBoxAfterLevelInfor[i].GiftLockLevel).x <= CommonTools.GetTheLevel(_myOpenLevel).x)
                {
                    // Logs the two keys for the first gift entry only.
                    if (i == 0)
                    {
                        PlayerDataUtil.LogError("判断是否清除钥匙==" + giftHadGotten+",,,"+ gamobjectHadOpen);
                    }
                    DataEncryption.Set(giftHadGotten, 1);
                    DataEncryption.Set(gamobjectHadOpen, 1);
                }
            }
        }
        #endregion
    }
    

    //一段时间后重新显示面板
    public void StartPlay()
    {
        // The open animation is turned off before the level children play in.
        _openAnimator.enabled = false;
        StartCoroutine(CommonTools.OpenLevelAni(leveList));
    }
    #endregion


    #region 几个触摸事件
    /// <summary>
    /// Handlers are removed on both disable and destroy; removing a handler that is not attached
    /// has no effect on a C# event.
    /// </summary>
    private void OnEnable()
    {
        EasyTouch.On_SimpleTap += On_SimpleTap;
        EasyTouch.On_TouchStart += On_LongTap;
        EasyTouch.On_TouchUp += On_LongTapEnd;
    }
    private void OnDisable()
    {
        UnsubscribeEvent();
    }

    void OnDestroy()
    {
        UnsubscribeEvent();
    }

    void UnsubscribeEvent()
    {
        EasyTouch.On_SimpleTap -= On_SimpleTap;
        EasyTouch.On_TouchStart -= On_LongTap;
        EasyTouch.On_TouchUp -= On_LongTapEnd;
    }
    void On_SimpleTap(Gesture gesture)
    {
        // Taps count only when EasyTouch's picked object is this lock.
        if (gesture.pickObject == this.gameObject)
        {
            if (canOpen)
            {
                // At the version's last level, a tip dialog appears instead of the unlock, and its
                // callback turns touch input back on.
                if(_myOpenLevel== CommonTools.MaxLevelThisVersion)
                {
                    CommonTools.SetEasyTouchEnable(false);
                    CommonTools.ShowTheTipsForSureButtonAnd(CSVDataInfo.Language(4), CSVDataInfo.Language(3), CSVDataInfo.Language(35), string.Empty, () => { CommonTools.SetEasyTouchEnable(true); }, null);
                    return;
                }
                else
                {
                    // Locks past the version's highest main level ignore the tap and give no scale
                    // feedback.
                    if (CommonTools.GetTheLevel(_myOpenLevel).x > CommonTools.GetTheLevel(CommonTools.MaxLevelThisVersion).x)
                    {
                        return;
                    }
					ShowTheUiForUnlockTheMap();
                }
            }
            //实现点击物件后物件会缩小再放大的效果
            var vector3ForChangeTransform = _origionVector3 - new Vector3(-0.1f, 0.2f, 0);
            DoTweenAnimationCtrl.ChangeScale(this.transform, vector3ForChangeTransform);
        }           
    }

    void On_LongTap(Gesture gesture)
    {
        if (gesture.pickObject == this.gameObject)
        {
            var vector3ForChangeTransform = _origionVector3 - new Vector3(-0.1f, 0.2f, 0);
            DoTweenAnimationCtrl.ChangeScale(this.transform, vector3ForChangeTransform);
        }
    }
    void On_LongTapEnd(Gesture gesture)
    {
        if (gesture.pickObject == this.gameObject)
        {
            // On release the scale tweens back over 0.2 s, and EndDo runs when the tween ends.
            DoTweenAnimationCtrl.ChangeScale(transform, _origionVector3, 0.2f, EndDo);
        }
    }
    void EndDo()
    {
        // EndDo calls within one second of the last play are ignored until ReSetTheeffect clears
        // the flag.
        if (_isOnly) { return; }
        CommonTools.PlayTheParticl(this.transform, CommonTools.EffectNameWhenTapEndLevelButton);
        _isOnly = true;
        Invoke("ReSetTheeffect", 1f);  
    }
    void ReSetTheeffect()
    {
        _isOnly = false;
    }
#endregion
}
