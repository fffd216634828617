using UnityEngine;
//
// 音效信息类
//
public class SoundInfo
{
    /// <summary>
    /// 开始场景背景音乐
    /// </summary>
    public static string startMenu = "SM01_006_BGM";
    
    /// <summary>
    /// 地图场景背景音乐
    /// </summary>
    public static string map = "SM01_003_BGM";
    /// <summary>
    /// 交换
    /// </summary>
    public static string exchangeNomarl = "SM01_057_SE";

    /// <summary>
    /// 交换失败
    /// </summary>
    public static string exchangeFail = "SM01_058_SE";

    /// <summary>
    /// 掉落
    /// </summary>
    public static string fall = "SM01_059_SE";

    /// <summary>
    /// 提示
    /// </summary>
    public static string prompt = "SM01_055_SE";

    ///消除1 - 12 声音
    public static string[] comb1_12 = new string[] { "SM01_087_SE", 
        "SM01_088_SE", "SM01_089_SE", "SM01_090_SE", "SM01_091_SE",
        "SM01_092_SE", "SM01_093_SE", "SM01_094_SE", "SM01_095_SE",
        "SM01_096_SE", "SM01_097_SE", "SM01_098_SE" };


    /// <summary>
    ///hv - hv 1，2，3
    /// </summary>
    public static string hv_remove = "SM01_063_SE";
    /// <summary>
    /// t - t 1，2，3,4
    /// </summary>
    public static string t_remove = "SM01_064_SE";
    /// <summary>
    /// rainbow - rainbow1，2，3,4
    /// </summary>
    public static string ranbow_remove = "SM01_065_SE";
    /// <summary>
    /// hv - hv
    /// </summary>
    public static string hv_hv = "SM01_066_SE";
    /// <summary>
    /// hv - t
    /// </summary>
    public static string hv_t = "SM01_067_SE";

    /// <summary>
    /// t - t
    /// </summary>
    public static string t_t = "SM01_068_SE";

    /// <summary>
    /// rainbow - hv.
    /// </summary>
    public static string rainbow_hv = "SM01_069_SE";
    /// <summary>
    /// rainbow - t
    /// </summary>
    public static string rainbow_t = "SM01_070_SE";
    /// <summary>
    /// rainbow - rainbow
    /// </summary>
    public static string rainbow_rainbow = "SM01_071_SE";


    /// <summary>
    ///  合成时星星名什么也不说
    /// </summary>
    public static string star1 = "SM01_113_SE";
    /// <summary>
    /// 5消 “gorgeous!!!”
    /// </summary>
    public static string star2 = "SM01_114_SE";

    /// <summary>
    /// 道具消除“hi-five!”！
    /// </summary>
    public static string star3 = "SM01_115_SE";

    /// <summary>
    /// 消除冰块
    /// </summary>
    public static string ice = "SM01_116_SE";

    /// <summary>
    /// 消除障碍物
    /// </summary>
    public static string baffle = "SM01_117_SE";

    /// <summary>
    /// 消除栅栏
    /// </summary>
    public static string fence = "SM01_118_SE";

    /// <summary>
    /// 水晶球特效
    /// </summary>
    public static string cristal = "SM01_119_SE";

    /// <summary>
    /// 关卡内背景音乐
    /// </summary>
    public static string MissionBGM = "SM01_008_BGM";

    /// <summary>
    /// 普通关卡背景音乐
    /// </summary>
    public static string lvlBGM = "SM01_004_BGM";
    /// <summary>
    /// BOSS关卡背景音乐
    /// </summary>
    public static string lvlBossBGM = "SM01_005_BGM";
    /// <summary>
    /// 普通关卡背景音乐
    /// </summary>
    public static string lvlChangeBGM = "SM01_006_BGM";
    /// <summary>
    /// BOSS关卡背景音乐2
    /// </summary>
    public static string lvlBossChangeBGM = "SM01_007_BGM";

    /// <summary>
    /// 过关
    /// </summary>
    public static string stageClear = "SM01_009_JIN";
    /// <summary>
    /// 月亮配音
    /// </summary>
    public static string lunabonse = "SM01_011_JIN";
    /// <summary>
    /// 继续时间配音
    /// </summary>
    public static string ContinueTime = "SM01_012_JIN";

    /// <summary>
    /// 月亮奖励界面跳起
    /// </summary>
    public static string lunaRewardJump = "SM01_123_SE";
    /// <summary>
    /// 月亮显示脸部
    /// </summary>
    public static string lunaRewardShowFace = "SM01_124_SE";

    /// <summary>
    /// 损失小呐的hp
    /// </summary>
    public static string bossDamage = "SM01_126_SE";
    /// <summary>
    /// 小呐打人
    /// </summary>
    public static string bossAtk = "SM01_127_SE";
    /// <summary>
    /// 小呐被打死
    /// </summary>
    public static string bossDied = "SM01_128_SE";
    /// <summary>
    /// 月亮发现物体
    /// </summary>
    public static string lunaFind = "SM01_129_SE";
    /// <summary>
    /// 月亮动作完成
    /// </summary>
    public static string lunaComplete = "SM01_130_SE";

    /// <summary>
    /// 确定点击
    /// </summary>
    public static string Confirm = "SM01_013_SE";

    /// <summary>
    /// 发射道具
    /// </summary>
    public static string launchTool = "SM01_151_SE";

    /// <summary>
    /// 花瓣尾部
    /// </summary>
    public static string dropS = "SM01_073_SE";

    /// <summary>
    /// 刷新
    /// </summary>
    public static string refresh = "SM01_107_SE";

    //小碗炖
    public static string tool_wannengjia = "tool_wannengjia";
    //炫彩光束
    public static string tool_xuancaiguangshu = "tool_xuancaiguangshu";
    //糯球爪
    public static string tool_nouqiuzhua = "tool_nouqiuzhua";
    //八音盒
    public static string tool_bayinhe = "tool_bayinhe";
    //冰糖葫芦
    public static string tool_bingqiling = "tool_bingqiling";
    //技能充能
    public static string skillCharge = "skillCharge";
    //月光发圈
    public static string tool_lunaP = "tool_lunaP";
    //漫月水晶
    public static string tool_manyueshuijing = "tool_manyueshuijing";
    //玄月组合
    public static string tool_xuanyuezuhe = "tool_xuanyuezuhe";

    /// <summary>
    /// 震动语音默认版
    /// </summary>
    public static string gr_def = "gr_def";
    /// <summary>
    /// 震动语音死
    /// </summary>
    public static string gr_died = "gr_died";
    /// <summary>
    /// 震动语音掉落
    /// </summary>
    public static string gr_fall = "gr_fall";
    /// <summary>
    /// 震动语音移动
    /// </summary>
    public static string gr_move = "gr_move";
    /// <summary>
    /// 震动语音云朵
    /// </summary>
    public static string gr_yun = "gr_yun";
}
