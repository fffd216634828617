/// <summary>
/// 收集物的类型; the values index CSVDataInfo.CollectionForOthersInformation
/// (row 1 holds the hero level-up pieces, row 2 the heart pieces that turn into energy).
/// </summary>
public enum CollectionForType
{
    //人物升级碎片
    CharacterLvUp = 1,
    //体力碎片 (每 24 个换一点体力)
    Jewel = 2
}
