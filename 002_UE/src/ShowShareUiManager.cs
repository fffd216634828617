/*
 * Offers a share after a three-star clear, limited by a static counter for the day. Init runs the
 * callback at once when the limit is reached; otherwise it counts one showing, fills the title and
 * text and shows the share panel. Pressing share subscribes ShareSucess to the share event and
 * starts a WeChat share. A success gives the share-package jewels if any remain and then closes.
 * Closing hides the panel and runs the stored callback, whether it comes from the close button or
 * from a successful share.
 */
using JetBrains.Annotations;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// 三星通关后的分享界面：分享到微信(MSDKMessage.ShareWechat)，分享成功时如果今天的分享礼包还在就给宝石。
/// 关闭后执行回调(打开成功界面)。每次登录的新的一天 TimesHadOpenShareUi 清零，一天只弹一次。
/// </summary>
public class ShowShareUiManager : MonoBehaviour
{
    public static ShowShareUiManager Instance;

    /// <summary>
    /// 今天已经弹出分享界面的次数(GameLoginUtil 在新的一天清零)
    /// </summary>
    public static int TimesHadOpenShareUi;

    /// <summary>
    /// 一天最多弹出的次数
    /// </summary>
    private const int MaxTimesOpenShareUi = 1;

    /// <summary>
    /// 分享礼包的宝石
    /// </summary>
    public const int ShareRewardJewel = 10;

    [SerializeField] private GameObject _shareGameObject; //分享面板
    [SerializeField] private Text _titleText;
    [SerializeField] private Text _descriptionText;
    [SerializeField] private Button _shareButton;
    [SerializeField] private Button _closeButton;

    private UnityAction _closeAction;

    [UsedImplicitly]
    private void Awake()
    {
        if (Instance == null)
        {
            Instance = this;
        }
        // The listeners are set once here rather than on each Init. The panel starts hidden, so
        // CloseTheUi's activeSelf guard sees it as closed.
        _shareGameObject.SetActive(false);
        CommonTools.SetTheButtonListener(_shareButton, ShareNow);
        CommonTools.SetTheButtonListener(_closeButton, CloseTheUi);
    }

    [UsedImplicitly]
    private void OnDestroy()
    {
        if (Instance == this)
        {
            Instance = null;
        }
    }

    /// <summary>
    /// 打开分享界面；今天已经弹过就直接执行回调
    /// </summary>
    public void Init(TaskInfo info, [CanBeNull] UnityAction action)
    {
        // Example: with MaxTimesOpenShareUi at 1, the first Init of the day raises the counter
        // from 0 to 1 and shows the panel. A later Init finds 1 >= 1 and only runs the callback.
        if (TimesHadOpenShareUi >= MaxTimesOpenShareUi)
        {
            if (action != null) action();
            return;
        }
        TimesHadOpenShareUi++;
        _closeAction = action;
        CommonTools.SetTheTextString(_titleText, CommonTools.GetTheTipsNameCurrentLevel(info.LevelInfo.x), 25);
        // The jewel offer is mentioned only while the share package count is above zero; otherwise
        // the text is a plain invitation.
        CommonTools.SetTheTextString(_descriptionText, PlayerDataUtil.GetSharePackageNum() > 0
            ? "三星通关！分享给好友，可以领取" + ShareRewardJewel + "颗宝石哦~"
            : "三星通关！分享给好友一起来玩吧~");
        _shareGameObject.SetActive(true);
        _shareGameObject.transform.SetAsLastSibling();
    }

    private void ShareNow()
    {
        // Without an MSDKMessage instance the button does nothing and the panel stays open.
        if (MSDKMessage.instance == null)
        {
            return;
        }
        // 分享的结果从 MSDKMessage 回来
        MSDKMessage.instance.SharEvent.RemoveListener(ShareSucess);
        // Together with the RemoveListener just above, this keeps a single subscription however
        // many times share is pressed.
        MSDKMessage.instance.SharEvent.AddListener(ShareSucess);
        MSDKMessage.instance.ShareWechat();
    }

    /// <summary>
    /// 分享成功：今天的分享礼包还在就给宝石
    /// </summary>
    public void ShareSucess()
    {
        // The package is set to 0 before the jewels are added, so a later success gives no more
        // jewels. ShareSucess stays subscribed after closing; a later event finds the package at 0
        // and the panel hidden, so it gives nothing and runs no callback.
        if (PlayerDataUtil.GetSharePackageNum() > 0)
        {
            PlayerDataUtil.SetSharePackageNum(0);
            CommonTools.Jewel += ShareRewardJewel;
            DataEyeStatistics.sendCoin("分享礼包", ShareRewardJewel, CommonTools.Jewel);
            PlayerDataUtil.SetCommitDataType(DatTypeNeed.DataTypeExtendData1 | DatTypeNeed.DataTypeDiamon);
            CommonTools.ShowTheTipsForGetObject(CSVDataInfo.Language(148), "获得宝石" + ShareRewardJewel + "颗", string.Empty, "icon_currency_jem", null);
        }
        CloseTheUi();
    }

    private void CloseTheUi()
    {
        // This guard keeps the callback from running twice when the close button and a share
        // success both arrive.
        if (!_shareGameObject.activeSelf)
        {
            return;
        }
        _shareGameObject.SetActive(false);
        var action = _closeAction;
        _closeAction = null;
        if (action != null) action();
    }
}
