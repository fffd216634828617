/// <summary>
/// 发送给服务器的用户类型 (PlayerDataUtil.UserType); 0 is the guest, as LoginManager treats it
/// </summary>
public enum MSDKUserType
{
    guest = 0,
    qq = 1,
    wechat = 2,
    pc360 = 3,
    kaixin = 4,
    leshi = 5,
    m4399 = 6,
    tencent_weibo = 7,
    WBsinaweibo = 8
}
