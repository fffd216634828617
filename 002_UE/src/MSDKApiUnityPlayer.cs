/// <summary>
/// 渠道登录返回的平台编号 (Msdk.LoginRet.platform). QQ is 1 and WeChat 2, as MSDKMessage.OnLoginNotify
/// reads their tokens; the YiJie channels are the numbers MSDKMessage.GetChannelId gives (6 and up).
/// </summary>
public enum MSDKApiUnityPlayer
{
    ePlatform_QQ = 1,
    ePlatform_WX = 2,
    ePlatform_Guest = 5,
    ePlatform_PC360 = 6,
    ePlatform_KaiXin = 7,
    ePlatform_Leshi = 8,
    ePlatform_M4399 = 9,
    ePlatform_TxWB = 10,
    ePlatform_Sina = 11
}
