/// <summary>
/// 活动地图打开下一条线路的提示 (TipsWithImagesManagerBase)
/// </summary>
public class TipsForShowOpenTheNext : TipsWithImagesManagerBase<TipsForShowOpenTheNext>
{
}
