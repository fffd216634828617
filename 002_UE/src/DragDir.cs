/// <summary>
/// 方块被拖动的方向 (屏幕方向: UP 为 y 增大)
/// </summary>
public enum DragDir
{
    LEFT,
    RIGHT,
    UP,
    DOWN
}
