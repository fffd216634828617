/*
 * Registers each instance by GameObject name in a shared dictionary and subscribes CheckCanOpen to
 * a shared lock-map event in Awake. InitLockForFirst must run before that event fires. It compares
 * stored unlock progress with the number in the object's name, shows the map object if that number
 * is already reached, and otherwise decides from the star results of nearby levels whether an
 * unlock is pending. When the event fires, a pending unlock hides the map's children, stores this
 * index as the new progress, plays the open animation on those children and flags map data for
 * upload.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.Events;
using JetBrains.Annotations;

/// <summary>
/// 蝴蝶节解锁 
/// </summary>
public class LevelLockManagerForFirst : MonoBehaviour
{
    [SerializeField]
    private GameObject _mapGameObject;
    [SerializeField]
    private string _myOpenLevel;
    private bool keyforOpen;
    private List<Transform> leveList = new List<Transform>();
    private bool canOpen;

    [UsedImplicitly]
    void Awake() {
        // With duplicate names only the first instance is registered, but every instance still
        // subscribes to the event below.
        if (!CommonTools.ButterflyForFirstPlaceDictionary.ContainsKey(name)) {
            CommonTools.ButterflyForFirstPlaceDictionary.Add(name, this);
        }
        CommonTools.LockMapEvent.AddListener(CheckCanOpen);
    }

    public void InitLockForFirst() {
        //获取自己解锁需要通关的关卡名称
        string myLevel = _myOpenLevel;
        // The name must hold an integer after its first underscore, e.g. "Butterfly_3" gives 3; a
        // name without one makes Split or Parse throw.
        int myIndex = int.Parse(name.Split('_')[1]);
        
        
        // With nothing stored the default -1 keeps every index of 0 or more locked; stored 2
        // unlocks indexes 0 to 2 but not 3.
        keyforOpen = DataEncryption.Get(CommonTools.KeyForButterflyLevelLock, -1) >= myIndex;
        _mapGameObject.SetActive(keyforOpen);

        if (keyforOpen) return;
        
        //将关卡名字拆分为Vector3类型,然后关卡加1,重新组合为关卡名字
        Vector3 nowLevelNum = CommonTools.GetTheLevel(myLevel);
        // Whole-number floats print without decimals, so x = 2 and y = 5 give "2_6".
        string curLevel = nowLevelNum.x + "_" + (nowLevelNum.y+1);

        //检测下一关是否存在,不存在则赋值为下一章
        string nextLevel;
        if (CSVDataInfo.LvlInfo.Any(level=>level.x == curLevel))
        {
            nextLevel = curLevel;
        }
        else
        {
            //如果时最后一关,直接开启下一章
            nextLevel = (nowLevelNum.x+1).ToString();
        }

        //限制新章节添加需要去掉新章节的最后一个
        if (CommonTools.GetTheLevel(nextLevel).y>0) {
            nextLevel = (nowLevelNum.x+1).ToString();
        }


        //判定该关卡星星最高数是否大于0,否则关闭蝴蝶结;是则打开
        if (CommonTools.GetTheInfoOfLevel(nextLevel) > 0) {
            // The map is shown here but canOpen stays false, so the lock event will not run
            // OpenNow for this instance.
            _mapGameObject.SetActive(true);
        }
        else {
            //获取上一关是否大于0,否则关闭蝴蝶结;是则打开
            canOpen = CommonTools.GetTheInfoOfLevel(myLevel) > 0;
            // When canOpen is false, leveList stays empty and the lock event does nothing.
            if (!canOpen) return;

            

            for (int i = 0; i < _mapGameObject.transform.childCount; i++) {
                leveList.Add(_mapGameObject.transform.GetChild(i));
            }
        }
    }

    public void CheckCanOpen() {
        // Already-unlocked instances ignore the event.
        if (keyforOpen)return;

        if(canOpen)
            OpenNow();
    }

    private void OpenNow() {
        foreach (Transform obj in leveList) {
            obj.gameObject.SetActive(false);
        }
        _mapGameObject.SetActive(canOpen);
        // Storing this index makes a later InitLockForFirst treat this and every lower index as
        // unlocked.
        DataEncryption.Set(CommonTools.KeyForButterflyLevelLock, int.Parse(name.Split('_')[1]));
        // The coroutine runs on this component, so its GameObject must be active.
        StartCoroutine(CommonTools.OpenLevelAni(leveList));
        PlayerDataUtil.LogError("上传地图信息： 解锁蝴蝶结（未使用钥匙阶段）");
        PlayerDataUtil.SetCommitDataType(DatTypeNeed.DataTypeMap);
    }
}
