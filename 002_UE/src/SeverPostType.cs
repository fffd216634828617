/// <summary>
/// 需要上传给服务器的数据段 (ConnectServer.GetDataBuffer 的位): 1 玩家数据 (含头像), 4 英雄, 8 道具收集和礼盒
/// </summary>
public enum SeverPostType
{
    //设置头像
    SetHeroIcon = 1,
    //更换出战英雄 (英雄列表的第一项)
    ChangeHero = 4,
    //英雄升级或获得英雄
    UpLvl = 4,
    //打开地图礼盒
    OpenBoxByMapOpenBox = 8
}
