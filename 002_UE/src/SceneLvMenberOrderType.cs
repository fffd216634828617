/// <summary>
/// 画布上界面的层级 (SetSiblingIndex 的值). They sit between the fixed orders CommonTools uses:
/// tips 8, shop 10, success 20, energy shop 23, tools shop 24, clock-in 30, button tips 36.
/// </summary>
public enum SceneLvMenberOrderType
{
    //关卡准备界面
    OrderForMessageUi = 15,
    //英雄列表
    OrderForPurchesHaveContentsUi = 17,
    //宝石购买 (在体力和道具购买之上)
    OrderForPurche = 26,
    //获得物品提示, 继续游戏提示
    OrderForContinueGameUi = 28,
    //购买结果提示
    OrderForPuchaseNoticeUi = 29,
    //奖励列表提示
    OrderForTipOnShowRewardListManager = 32,
    //公告
    OrderForBullentinUi = 34
}
