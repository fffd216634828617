/// <summary>
/// 方块参与的连线方向; NONE means the tile is not yet part of a run
/// </summary>
public enum TraverseDir
{
    NONE = 0,
    //横向
    H,
    //纵向
    V
}
