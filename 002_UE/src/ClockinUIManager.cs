/*
 * Drives the daily sign-in panel: Init takes the server's NetCheckInInfo, fills in the texts and
 * the seven reward slots, fades the panel in and wires the close, sign-in and make-up sign-in
 * buttons. A successful server answer grants the matching reward through SetDataMsg and then
 * redraws through Refresh. Data, ClockList, ItemList and the make-up counters in CommonTools are
 * shared by these steps, so Init must run before any button is pressed. Show and close both pass
 * through HideAndShowTheUiBack, which fades the panel's backdrop.
 */
using System.Collections.Generic;
using DG.Tweening;
using JetBrains.Annotations;
using UnityEngine;
using UnityEngine.UI;


public class ClockinUIManager : MonoBehaviour
{

    /// <summary>
    /// Set only by the first instance whose Start runs, so a later copy never replaces it.
    /// </summary>
    public static ClockinUIManager Instance;

    /// <summary>
    /// Slot views in display order; slot i is drawn from ClockList[i], so ClockList needs at least
    /// as many entries as this list.
    /// </summary>
    public List<ClockItem> ItemList = new List<ClockItem>();

    public List<ClockInInfo> ClockList;

    public GridLayoutGroup Gird;
    public GameObject PrefabItem;
    public Button Close;
    public Button PatchBtn;
    public Button ClockIn;
    public Text TsMsg;
    public Text ClockInText;
    public Text TipText;

    /// <summary>
    /// Latest sign-in state from the server; SetMsg, CreateClockItem and the sign-in button all
    /// read it.
    /// </summary>
    public NetCheckInInfo Data;

    private Image _backImage;

    // Use this for initialization
    private void Start()
    {
        if (Instance == null)

        {
            Instance = this;
        }
    }
    /// <summary>
    /// Persisted through DataEncryption under the key "TodayClockin", with 0 when nothing is
    /// stored.
    /// </summary>
    public static int TodayClockin
    {
        get
        {
            return DataEncryption.Get("TodayClockin", 0);
        }
        set
        {
            DataEncryption.Set("TodayClockin", value);
        }
    }

    public void Init(NetCheckInInfo data)
    {
        Data = data;
        // Paired with CommonTools.CanPlayNow, which is passed to CloseTheUi when the panel closes.
        CommonTools.CanNotPlayNow();
        {
            if (ClockList == null)
            {
                // The reward table and the prefab are loaded only once and then kept across later
                // Init calls.
                ClockList = CommonTools.GetAllClockInInfo();
            }
            if (PrefabItem == null)
            {
                PrefabItem = ResourceManager.Instance.Load<GameObject>("Prefabs/Prefabs_ForUi/ClockItem");
            }

            ShowTheUi(() => { });

            SetMsg();
            CreateClockItem();
        }

        // Listeners are cleared before each AddListener so that calling Init again does not stack
        // duplicate handlers.
        Close.onClick.RemoveAllListeners();
        Close.onClick.AddListener(
            () =>
            {
                CloseTheUi(CommonTools.CanPlayNow);
            });
        ClockIn.onClick.RemoveAllListeners();


        ClockIn.onClick.AddListener(
                    () =>
                    {
                        // After today's sign-in is done the same button only closes the panel,
                        // matching the caption that SetMsg sets.
                        if (Data.isCheckInToday == 1)
                        {
                            CloseTheUi(CommonTools.CanPlayNow);
                        }
                        else
                        {
                            ConnectServer.RoleCheckin(
                                (ConnectEventData msg) =>
                                {

                                    // The callback gets the base event type, and the cast
                                    // assumes the server answer for this request is always a
                                    // NetCheckInInfo.
                                    NetCheckInInfo result = (NetCheckInInfo)msg;
                                    if (result.status == 1)
                                    {
                                        int num = result.continueNum % 7;
                                        // The streak maps to a seven-day cycle: continueNum 8
                                        // gives 1 and index 0, and continueNum 7 gives 0, which
                                        // maps to index 6, the last reward.
                                        ClockInInfo clockInInfo = ClockList[num == 0 ? 6 : num - 1];

                                        SetDataMsg(clockInInfo);

                                        Refresh(result);

                                        //移除签到动画

                                        Animator effect = MapUiManager.Instance._listOfButtonOnBottom[MapUiManager.ButtonClockIn].GetComponent<Animator>();

                                        // The Animator exists only until the first successful
                                        // sign-in destroys it, so later sign-ins skip this block.
                                        if (effect)

                                        {
                                            effect.Stop();
                                            effect.transform.localScale = Vector3.one;
                                            Destroy(effect);
                                        }
                                    }

                                    else
                                    {
                                        CheckError(result.status);
                                    }
                                },
                                //出拉去错误的话，不做任何操作，因为这个没有进行备份
                                (short type) => { },
                                MessageSend.SetCheckIn());
                        }
                    });
        //补签: 补一天本月漏签的日子，奖励按补签后的连续天数
        PatchBtn.onClick.RemoveAllListeners();
        // A make-up sign-in is sent only while CommonTools.ClockInCount is above zero; the counter
        // drops by one after a successful answer, and the reward uses the same streak-to-index
        // rule as a normal sign-in.
        PatchBtn.onClick.AddListener(() => { if (CommonTools.ClockInCount > 0) ConnectServer.RoleSupplementCheckin((ConnectEventData msg) =>
        {
            NetCheckInInfo result = (NetCheckInInfo)msg;
            if (result.status != 1) { CheckError(result.status); return; }
            CommonTools.ClockInCount -= 1;
            SetDataMsg(ClockList[result.continueNum % 7 == 0 ? 6 : result.continueNum % 7 - 1]);
            Refresh(result);
        }, (short type) => { }, MessageSend.SetCheckIn()); });


    }



    public void CheckError(sbyte type)
    {
        // Any status not listed here shows nothing.
        switch (type)
        {
            //重复签到
            case 2:
                CommonTools.ShowTheTipsForSureButtonAnd("提示", "签到重复", "确认", string.Empty, null, null);
                break;
            //失败
            case 3:
                CommonTools.ShowTheTipsForSureButtonAnd("提示", "签到未知错误!!", "确认", string.Empty, null, null);
                break;
            //签到信息错误
            case 5:
                CommonTools.ShowTheTipsForSureButtonAnd("提示", "补签信息错误!!", "确认", string.Empty, null, null);
                break;
            //补签信息错误
            case 6:
                CommonTools.ShowTheTipsForSureButtonAnd("提示", "补签信息错误!!", "确认", string.Empty, null, null);
                break;
        }
    }

    /// <summary>
    /// Replaces Data with the new answer before redrawing, so the texts and slots show the updated
    /// streak.
    /// </summary>
    public void Refresh(NetCheckInInfo data)
    {
        Data = data;
        SetMsg();
        CreateClockItem();
    }

    public void SetMsg()
    {
        CommonTools.SetTheTextString(TipText, "每日签到");
        // Shown as currentMonthMaxDay minus continueNum, e.g. 31 - 5 = 26.
        CommonTools.SetTheTextString(TsMsg, (Data.currentMonthMaxDay - Data.continueNum) + "天后清空签到信息");

        if (Data.isCheckInToday == 1)
        {
            CommonTools.SetTheTextString(ClockInText, "关闭", Color.white);
        }
        else
        {
            CommonTools.SetTheTextString(ClockInText, "签到", Color.white);
        }

        // On first use the make-up allowance is the month's missed days: on day 10 with 6 sign-ins
        // and none today, 10 - 6 - 1 = 3.
        if (CommonTools.ClockInActive == 0)//第一次签到
        {
            int count = Data.dayOfMonth - Data.monthCheckNum - (Data.isCheckInToday == 1 ? 0 : 1);

            CommonTools.ClockInCount = count;
            CommonTools.ClockInActive = 1;
        }
        // This runs right after the block above has set ClockInActive to 1, so a month with no
        // sign-ins yet always ends with an allowance of 1.
        if (CommonTools.ClockInActive == 1 && Data.monthCheckNum == 0)
        {
            CommonTools.ClockInCount = 1;
        }

    }

    /// <summary>
    /// Marks how far into the current seven-day cycle the streak has reached; slots below that
    /// count get state 1 and the rest get state 0.
    /// </summary>
    public void CreateClockItem()
    {
        int count = 0;
        if (Data.continueNum != 0)
        {
            // A nonzero multiple of 7 fills every slot (14 gives 7), while other values give the
            // remainder (9 gives 2); a zero streak leaves all slots at state 0.
            count = Data.continueNum % 7 == 0 ? 7 : Data.continueNum % 7;
        }
        else
        {
            count = Data.continueNum % 7;
        }

        for (int i = 0; i < ItemList.Count; i++)
        {
            if (i < count)
            {
                ItemList[i].GetComponent<ClockItem>().Init(ClockList[i], 1);
            }
            else
            {
                ItemList[i].GetComponent<ClockItem>().Init(ClockList[i], 0);
            }
        }
    }
    /// <summary>
    /// 显示签到界面panel
    /// </summary>
    public void ShowTheUi([CanBeNull] UnityEngine.Events.UnityAction action)
    {
        // Sets the backdrop alpha to 0 at once, so the fade to 0.5 always starts from clear.
        HideAndShowTheUiBack(false, 0, null);
        CommonTools.SetTheObjsActive(this.gameObject, true, () =>
        {
            if (action != null)
            {
                action();
            }
            CommonTools.SetTheCanvasRaycastEnable(true);
            HideAndShowTheUiBack(true, 0.5f);
        });

    }
    /// <summary>
    /// 关闭签到panel
    /// </summary>
    public void CloseTheUi([CanBeNull] UnityEngine.Events.UnityAction action)
    {
        // The backdrop fades out over 0.25 s, and the object is turned off and the caller's action
        // runs only after that fade ends.
        CommonTools.SetTheObjsActive(this.gameObject, false, () =>
        {
            HideAndShowTheUiBack(false, 0.25f, () =>
            {
                gameObject.SetActive(false);
                if (action != null)
                {
                    action();
                }
            });
        }
            );

    }

    /// <summary>
    /// 隐藏显示签到panel的背面的图
    /// </summary>
    public void HideAndShowTheUiBack(bool isShow, float time, UnityEngine.Events.UnityAction action = null)
    {
        if (_backImage == null)
        {
            // Looks up the child named "PanelBack" once and keeps its Image for later calls.
            _backImage = transform.FindChild("PanelBack").GetComponent<Image>();
        }

        // The backdrop is half transparent when shown and fully transparent when hidden.
        float targetAlpha = isShow ? 0.5f : 0;

        DoTweenAnimationCtrl.HideInFade(_backImage.transform, targetAlpha, time, action);
        if (isShow)
        {
            CommonTools.PlayTheParticl(Camera.main.transform, CommonTools.EffectForShowTheUiTable);
        }
    }

    /// <summary>
    /// 设置奖品信息
    /// </summary>
    public void SetDataMsg(ClockInInfo data)
    {
        // A bit mask for PlayerDataUtil.SetCommitDataType: 16 is always set, item rewards add 8
        // (24), and currency rewards add 32 (48, with a trophy reward also setting 16 again); an
        // unknown Type commits 16 alone.
        short logType = 16;
        switch (data.Type)
        {
            //关联数据值
            case 1:
                // ChildType chooses the collection entry, and Count is added to it.
                CommonTools.AddTheCollectionInNum(CSVDataInfo.CollectionForOthersInformation[data.ChildType].CollectionKeyForSetInfo, data.Count);
                DataEyeStatistics.getTools(data.RewardName, data.Count, "签到获得");
                logType |= 8;
                PlayerDataUtil.LogError("上传签到1");
                CommonTools.ShowTheTipsForLevelUpGetObject((int)CollectionForType.CharacterLvUp, CSVDataInfo.Language(148), CSVDataInfo.Language(142), string.Empty, CSVDataInfo.CollectionForOthersInformation[(int)CollectionForType.CharacterLvUp].CollectionIconName, () =>
                {
                    CommonTools.SureToShowTheLevelUpOrEnergyCollection((int)CollectionForType.CharacterLvUp);
                }, data.Count);
                break;
            case 2:
                // Reads the current stock of the item and writes back that stock plus Count.
                CommonTools.SetTheToolsNumInformation((PropsType)data.ChildType, CommonTools.GetTheToolsNumInformation((PropsType)data.ChildType) + data.Count);
                DataEyeStatistics.getTools(data.RewardName, data.Count, "签到获得");
                logType |= 8;

                PlayerDataUtil.LogError("上传签到2");
                CommonTools.ShowTheTipsForGetObject("获得物品", "获得" + data.RewardName + data.Count + "个", "确认", data.Icon);
                break;
            case 3:
                //转化为对应的数值

                //关联数据值

                if (data.ChildType == 0)
                {
                    CommonTools.Jewel += data.Count;

                    DataEyeStatistics.sendCoin("签到获得", data.Count, CommonTools.Jewel);//DataEye_用户获得虚拟货币
                    // Jewel rewards are also sent to the server as "1!" plus the amount, "!" and
                    // the current time.
                    ConnectServer.StartUpdatePay("1!" + data.Count + "!" + PlayerDataUtil.GetNowTime());
                }
                else
                {
                    logType |= 16;
                    CommonTools.Cup += data.Count;
                    DataEyeStatistics.getTools("奖杯", data.Count, "签到获得");
                }
                logType |= 32;

                CommonTools.ShowTheTipsForGetObject("获得物品", "获得" + data.RewardName + data.Count + "个", "确认", data.Icon);

                PlayerDataUtil.LogError("上传签到3");



                break;
        }

        PlayerDataUtil.SetCommitDataType(logType);

    }

}
