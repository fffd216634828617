/// <summary>
/// 关卡信息 "star@score@isLock" 中各字段的位置 (CommonTools.GetTheInfoOfLevel 的 type)
/// </summary>
public enum LevelType
{
    //星级
    Stars = 0,
    //分数 (完成的成绩)
    TimeOfFinish = 1,
    //是否已经存在 / 解锁
    IsHasBeing = 2
}
