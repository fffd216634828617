// Stand-in for the DataEye analytics SDK (DCAgent, DCAccount): no network; each call is recorded in memory
// (DCAgent.Recorded, in order). getUID answers the device id given in GAME_DEVICE_ID, else the phone's device id, which
// the phone keeps (here the file device-id.txt in the save folder, made on first ask) whether or not the SDK was started.
using System;
using System.Collections.Generic;
using System.IO;

public class DCAgent
{
    /// <summary>The calls made so far, e.g. "init YOUR_DATAEYE_APP_ID qihoo", "login 123", "logout", "exit".</summary>
    public static readonly List<string> Recorded = new List<string>();

    static DCAgent instance;

    public static DCAgent getInstance()
    {
        if (instance == null) instance = new DCAgent();
        return instance;
    }

    public void initWithAppIdAndChannelId(string appId, string channelId)
    {
        Record("init " + appId + " " + channelId);
    }

    public static string getUID()
    {
        string given = Environment.GetEnvironmentVariable("GAME_DEVICE_ID");
        if (!string.IsNullOrEmpty(given)) return given;
        string file = Path.Combine(UnityEngine.EngineHost.PrefsFolder, "device-id.txt");
        string uid = File.Exists(file) ? File.ReadAllText(file).Trim() : string.Empty;
        if (uid.Length == 0)
        {
            uid = Guid.NewGuid().ToString("N");
            Directory.CreateDirectory(UnityEngine.EngineHost.PrefsFolder);
            File.WriteAllText(file, uid);
        }
        return uid;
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
