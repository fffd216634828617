/// <summary>
/// 活动地图的玩法说明 (TipsWithImagesManagerBase)
/// </summary>
public class TipsForShowTheTeach : TipsWithImagesManagerBase<TipsForShowTheTeach>
{
}
