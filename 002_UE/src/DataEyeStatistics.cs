using System.Globalization;

/// <summary>
/// DataEye 统计: the game's analytics calls, each recorded through the DataEye SDK (DCAgent) as one line
/// "event arg|arg|..." (DCAgent.Recorded keeps them in order).
/// </summary>
public static class DataEyeStatistics
{
    /// <summary>
    /// 登录前的步骤 (logos, start screen, login buttons)
    /// </summary>
    public static void GameStatisticsNumBeforeLogin(string step)
    {
        Send("beforeLogin", step);
    }

    /// <summary>
    /// 获得道具
    /// </summary>
    public static void getTools(string toolName, int count, string reason)
    {
        Send("getItem", toolName, Num(count), reason);
    }

    /// <summary>
    /// 购买道具 (price in jewels)
    /// </summary>
    public static void buyTools(string toolName, int count, int price, string reason)
    {
        Send("buyItem", toolName, Num(count), Num(price), reason);
    }

    /// <summary>
    /// 使用道具
    /// </summary>
    public static void UseTools(string toolName, int count, string reason)
    {
        Send("useItem", toolName, Num(count), reason);
    }

    /// <summary>
    /// 使用道具, named by its row in the tools table (or the type name when the row is missing)
    /// </summary>
    public static void UseTools(PropsType propsType, int count, string reason)
    {
        UseTools(ToolName(propsType), count, reason);
    }

    /// <summary>
    /// 获得宝石 (count gained, total after)
    /// </summary>
    public static void sendCoin(string reason, long count, long total)
    {
        Send("gainCoin", reason, Num(count), Num(total));
    }

    /// <summary>
    /// 充值成功 (money paid, jewels given, jewels after)
    /// </summary>
    public static void Pay(string payType, float money, long coin, long total)
    {
        Send("pay", payType, money.ToString(CultureInfo.InvariantCulture), Num(coin), Num(total));
    }

    /// <summary>
    /// 任务开始
    /// </summary>
    public static void StartTask(string task)
    {
        Send("taskBegin", task);
    }

    /// <summary>
    /// 任务完成
    /// </summary>
    public static void CompletetTask(string task)
    {
        Send("taskComplete", task);
    }

    /// <summary>
    /// 关卡完成
    /// </summary>
    public static void FinishLevel(string level)
    {
        Send("levelComplete", level);
    }

    /// <summary>
    /// 关卡完成时的数据: steps used (timed levels ""), seconds used (step levels ""), score
    /// </summary>
    public static void FinishLevelUserData(string level, string steps, string time, string score)
    {
        Send("levelData", level, steps, time, score);
    }

    /// <summary>
    /// 关卡失败 (or given up)
    /// </summary>
    public static void FailLevel(string level)
    {
        Send("levelFail", level);
    }

    static string ToolName(PropsType propsType)
    {
        int index = (int)propsType;
        var table = CSVDataInfo.ToolsPurchaseInfo;
        if (table != null && index >= 0 && index < table.Count)
        {
            string name = CSVDataInfo.Language(table[index].ToolsNameLanguageIndex);
            if (!string.IsNullOrEmpty(name))
            {
                return name;
            }
        }
        return propsType.ToString();
    }

    static string Num(long n)
    {
        return n.ToString(CultureInfo.InvariantCulture);
    }

    static void Send(string eventName, params string[] args)
    {
        DCAgent.Record(eventName + " " + string.Join("|", args));
    }
}
