/*
 * Shows the diamond top-up panel and credits purchases. Init brings the panel to the front, loads
 * the item list from CSV once, fades in, and then builds one AdditionItem per record; the Close
 * button fades out before running the caller's action. BuyCallBack treats a positive type as the
 * bought count, looks up the matching record and credits diamonds. The record's Count is added
 * once more as a first-purchase bonus, tracked by IsFirstAddition.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using JetBrains.Annotations;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class AdditionManager : MonoBehaviour
{
    public Button Close;
    public GridLayoutGroup Gird;
    public Transform ItemPrefab;
    public static AdditionManager Instance;

    private Image _backImage;
    public Text TitleText;

    /// <summary>
    /// Kept through DataEncryption; 0 means no top-up has been credited yet, and GetDiamonds sets
    /// it to 1.
    /// </summary>
    public static int IsFirstAddition
    {
        get { return DataEncryption.Get("IsFirstAddition", 0); }
        set { DataEncryption.Set("IsFirstAddition", value); }
    }

    public List<AdditionInfo> MsgList;

    public GameObject FirstGameObject;

    private void Start()
    {
        if (Instance == null)
            Instance = this;
    }

    public void Init(UnityAction action = null)
    {
        if (Instance == null)
            Instance = this;

        transform.SetAsLastSibling();

        CheckFirst();

        CommonTools.SetTheTextString(TitleText, CSVDataInfo.Language(137));

        if (MsgList == null)
        {
            // Loaded only while MsgList is null, so later Init calls reuse the same list.
            MsgList = CSVReader.LoadCSV<AdditionInfo>(@"mapInfo/AdditionMsgAndroid");
        }

        if (ItemPrefab == null)
            ItemPrefab = ResourceManager.CreateAndSetTheUi(null, "BuyItem");

        CommonTools.SetEasyTouchEnable(false);


        // Items are built only after the show transition completes.
        ShowTheUi(() => { CreateItem(); });

        Close.onClick.RemoveAllListeners();
        Close.onClick.AddListener(() => { CloseTheUi(() => { if (action != null) action(); }); });
    }

    public void CheckFirst()
    {
        if (IsFirstAddition == 0)
            FirstGameObject.SetActive(true);
        else
            FirstGameObject.SetActive(false);
    }

    public void CreateItem()
    {
        // Child i of the grid receives record i.
        var list = CommonTools.AddChildrenInLayoutGroup(Gird.transform, ItemPrefab.transform, MsgList.Count);

        for (int i = 0; i < list.Count; i++)
        {
            list[i].GetComponent<AdditionItem>().Init(MsgList[i]);
        }
    }

    public void BuyCallBack(int type, string typemsg,string payId)
    {
        if (type > 0)
            GetDiamonds(type, payId);
        else
        {
            CommonTools.ShowTheTipsForSureButtonAnd("提示", "购买失败", "确认", string.Empty);
        }
    }

    public void GetDiamonds(int normalCount,string payId)
    {
        // The reported count must equal some record's Count, because msg is used below without a
        // null check.
        var msg = MsgList.Find(item => item.Count == normalCount);
        int realCount = 0;
        short type = 0;

        if (IsFirstAddition == 0)
        {
            IsFirstAddition = 1;
            // Example: AllCount 66 and Count 60 credit 126 diamonds on the first purchase and 66
            // afterwards.
            realCount = msg.AllCount + msg.Count;
        }
        else
        {
            realCount = msg.AllCount;
        }

        CheckFirst();

        if (RoleIconInMapManager.Instance != null)
            RoleIconInMapManager.Instance.ShowAndHideTheFirstAddition();

        type = 96;

        CommonTools.Jewel += realCount;


        long time = PlayerDataUtil.GetNowTime();
        // Fields are joined with '!': a leading 0, the credited amount, the price, then the
        // current time twice.
        ConnectServer.StartUpdatePay("0!" + realCount + "!" + msg.Price + "!" + time + "!" + time);

        DataEyeStatistics.Pay("充值", msg.Price, realCount, CommonTools.Jewel);
        PlayerDataUtil.SetCommitDataType(type);
        PlayerDataUtil.LogError("上传充值");

        CommonTools.ShowTheTipsForGetObject("购买成功", "获得钻石" + realCount + "个", "确认",
            "icon_currency_jem", () => { CommonTools.CanNotPlayNow(); });
    }
    #region 淡入淡出界面

    /// <summary>
    /// 淡入商店界面
    /// </summary>
    public void ShowTheUi([CanBeNull] UnityAction action)
    {
        // The background is set to 0 with no delay before the panel appears, so the later fade to
        // 0.5 starts from there.
        HideAndShowTheUiBack(false, 0, null);
        CommonTools.SetTheObjsActive(this.gameObject, true, () =>
        {
            if (action != null)
                action();


            CommonTools.SetTheCanvasRaycastEnable(true);
            HideAndShowTheUiBack(true, 0.5f, null);
        });
    }

    public void CloseTheUi([CanBeNull] UnityAction action)
    {
        // Order: panel transition, then a 0.25 s background fade, then deactivation, and finally
        // the caller's action.
        CommonTools.SetTheObjsActive(this.gameObject, false, () =>
        {
            HideAndShowTheUiBack(false, 0.25f, () =>
            {
                this.gameObject.SetActive(false);
                if (action != null)
                    action();
            });
        });
    }

    /// <summary>
    /// 淡入淡出整个背景设置
    /// </summary>
    public void HideAndShowTheUiBack(bool isShow, float time, UnityAction action)
    {
        if (_backImage == null)
            _backImage = transform.FindChild(@"PanelBack").GetComponent<Image>();
        float value = isShow ? 0.5f : 0.0f;

        DoTweenAnimationCtrl.HideInFade(_backImage.transform, value, time, action);

        if (isShow)
            CommonTools.PlayTheParticl(UnityEngine.Camera.main.transform, CommonTools.EffectForShowTheUiTable);
    }

    #endregion
}
