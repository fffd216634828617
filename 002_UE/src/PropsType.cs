/// <summary>
/// 道具类型. The value is the row of CSVDataInfo.ToolsPurchaseInfo and the slot of CommonTools.ToolsNum
/// ("toolsNum" + value): the ready-screen boosts take rows 3 to 7 (HVPOPPING 3 and P 4, as LevelManager's
/// gift reads rows 3 and 4); NONE is 0 so a fresh PropsManager holds no tool. DESTORYELE and REFRESH lie
/// past the 8 stock slots, so their stock reads 0 (CommonTools.GetTheToolsNumInformation catches that).
/// </summary>
public enum PropsType
{
    //没有道具
    NONE = 0,
    //万能夹: 收集一个掉落物
    DROPBOX = 1,
    //消除一种颜色
    REMOVEONEKIND = 2,
    //关卡前: 横竖炸弹
    HVPOPPING = 3,
    //关卡前: P 方块
    P = 4,
    //关卡前: 彩虹球
    RAINBOW_ = 5,
    //关卡前: 分数加成
    SCOREP = 6,
    //关卡前: 技能能量
    POWER = 7,
    //消除一个方块
    DESTORYELE = 8,
    //重新排列
    REFRESH = 9
}
