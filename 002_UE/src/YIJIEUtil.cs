using UnityEngine;

/// <summary>
/// 易接 (1SDK) 渠道接口: the game's calls into the channel SDK's Java helper. The SDK answers on the
/// MSDKMessage object: LoginResult(json) for login/logout, PayResult(json) for payments, ExitResult(json)
/// for the exit dialog. When the SDK is not on the device the call is logged and nothing answers.
/// </summary>
public static class YIJIEUtil
{
    //渠道 SDK 的 Java 类
    public const string HelperClass = "com.snowfish.cn.ganga.helper.SFOnlineHelper";
    //接收回调的物体
    public const string Listener = "MSDKMessage";

    /// <summary>
    /// 支付结果的服务器通知地址 (set per channel by LoginManager)
    /// </summary>
    public static string Pay_CallBack = string.Empty;

    /// <summary>
    /// 注册登录回调 (MSDKMessage.LoginResult)
    /// </summary>
    public static void SetLoginListener()
    {
        Call("setLoginListener", Listener, "LoginResult");
    }

    public static void Login()
    {
        Call("login", "Login");
    }

    public static void Logout()
    {
        Call("logout", "Logout");
    }

    /// <summary>
    /// 退出: the channel shows its exit dialog and answers ExitResult
    /// </summary>
    public static void Exit()
    {
        Call("exit", Listener, "ExitResult");
    }

    /// <summary>
    /// 支付: num is what MSDKMessage.Pay was given (jewels, or a package's price x10); the SDK takes the
    /// price in fen, num x 10 (60 jewels = 6 yuan = 600 fen). The answer comes as PayResult.
    /// </summary>
    public static void PayDiamond(int num, string goodName)
    {
        Call("pay", num * 10, goodName, 1, goodName, Pay_CallBack ?? string.Empty, Listener, "PayResult");
    }

    /// <summary>
    /// 上报角色信息 (after each login)
    /// </summary>
    public static void SetRoleData(string roleId, string roleName, string level)
    {
        Call("setRoleData", roleId, roleName, level, "1", "1");
    }

    static void Call(string method, params object[] args)
    {
        try
        {
            new AndroidJavaClass(HelperClass).CallStatic(method, args);
        }
        catch (AndroidJavaException exc)
        {
            Debug.LogWarning("YIJIEUtil." + method + ": " + exc.Message);
        }
    }
}
