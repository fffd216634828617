/// <summary>
/// 地图摄像机可以移动的轴 (CameraManager / CameraCtrl 的 MyAxis)
/// </summary>
public enum AxisChose
{
    //两个方向都可以移动
    NoAxis,
    //只在 X 轴移动
    OnlyAxis_X,
    //只在 Y 轴移动
    OnlyAxis_Y
}
