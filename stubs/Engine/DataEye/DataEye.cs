// Stand-in for the DataEye analytics SDK (DCAgent, DCAccount): no network; each call is recorded in memory
// (DCAgent.Recorded, in order). getUID answers the device id given in GAME_DEVICE_ID, else the id made when the SDK
// was started (initWithAppIdAndChannelId), else "" as an unstarted SDK has none.
using System;
using System.Collections.Generic;

public class DCAgent
{
    /// <summary>The calls made so far, e.g. "init YOUR_DATAEYE_APP_ID qihoo", "login 123", "logout", "exit".</summary>
    public static readonly List<string> Recorded = new List<string>();

    static DCAgent instance;
    static string uid = string.Empty;

    public static DCAgent getInstance()
    {
        if (instance == null) instance = new DCAgent();
        return instance;
    }

    public void initWithAppIdAndChannelId(string appId, string channelId)
    {
        if (string.IsNullOrEmpty(uid)) uid = Guid.NewGuid().ToString("N");
        Record("init " + appId + " " + channelId);
    }

    public static string getUID()
    {
        string given = Environment.GetEnvironmentVariable("GAME_DEVICE_ID");
        return string.IsNullOrEmpty(given) ? uid : given;
    }

    public static void onKillProcessOrExit()
    {
        Record("exit");
    }

    internal static void Record(string call)
    {
        lock (Recorded) Recorded.Add(call);
    }
}

public class DCAccount
{
    static string account;

    public static void login(string accountId)
    {
        account = accountId;
        DCAgent.Record("login " + accountId);
    }

    public static void logout()
    {
        DCAgent.Record("logout " + account);
        account = null;
    }
}
