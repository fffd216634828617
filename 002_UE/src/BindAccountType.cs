/// <summary>
/// 绑定游客账号的服务器返回状态 (NetAccountBind.bindStatus: 0 绑定成功 1 绑定失败)
/// </summary>
public enum BindAccountType
{
    //绑定成功; any other status is a failure and the bind is retried
    BindSuccess = 0
}
