/*
 * Shows the channel login panel. ShowUI makes loginAction the only listener on MSDKMessage's login
 * event, binds the login and close buttons, and activates the panel, turning canvas raycasts back
 * on in the activation callback. CloseUI hides the panel and passes its action on.
 */
using JetBrains.Annotations;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// 第三方渠道登录界面（预制体 "MsdkLogin"）：点击登录调用渠道登录，
/// 渠道授权返回（MSDKMessage.msdkLoginEvent）时执行 ShowUI 传入的回调。
/// </summary>
public class LoginUIManager : MonoBehaviour
{
    public static LoginUIManager instance;

    [SerializeField] private GameObject _myGameObject;
    [SerializeField] private Text _tipsNameText;
    /// <summary>
    /// 渠道登录按钮
    /// </summary>
    [SerializeField] private Button _channelLoginButton;
    [SerializeField] private Button _closeButton;

    [UsedImplicitly]
    private void Awake()
    {
        if (instance == null)
        {
            instance = this;
        }
        _myGameObject.SetActive(false);
    }

    [UsedImplicitly]
    private void OnDestroy()
    {
        if (instance == this)
        {
            instance = null;
        }
    }

    /// <summary>
    /// 显示登录界面
    /// </summary>
    /// <param name="loginAction">渠道授权返回之后执行</param>
    public void ShowUI([CanBeNull] UnityAction loginAction)
    {
        // Every listener is removed, including any added elsewhere, so only the latest loginAction
        // can run.
        MSDKMessage.instance.msdkLoginEvent.RemoveAllListeners();
        if (loginAction != null)
        {
            MSDKMessage.instance.msdkLoginEvent.AddListener(loginAction);
        }
        CommonTools.SetTheTextString(_tipsNameText, CSVDataInfo.Language(298));
        CommonTools.SetTheButtonListener(_channelLoginButton, LoginChannel);
        // Closing from the button passes no action.
        CommonTools.SetTheButtonListener(_closeButton, () => { CloseUI(null); });
        CommonTools.SetTheObjsActive(_myGameObject, true, () => { CommonTools.SetTheCanvasRaycastEnable(true); });
    }

    private void LoginChannel()
    {
        MSDKMessage.instance.LoginChannel();
    }

    /// <summary>
    /// 关闭登录界面，关闭之后执行 action
    /// </summary>
    public void CloseUI([CanBeNull] UnityAction action)
    {
        // If the panel is already hidden, the action runs at once instead of waiting for a hide.
        if (!_myGameObject.activeSelf)
        {
            if (action != null) action();
            return;
        }
        CommonTools.SetTheObjsActive(_myGameObject, false, action);
    }
}
