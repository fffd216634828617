using UnityEngine;

/// <summary>
/// 棋盘上一个格子的信息
/// </summary>
public class MapInfo
{
    //格子的位置
    public Vector3 pos;
    //格子上的方块
    public SelfInfo ele;
    //是否是可用的格子; only hole cells (-1) switch it off
    public bool isActive = true;
    //产生器
    public bool isProduce;
    //初始时不放方块 (障碍占据)
    public bool isEmpty;
    //中断, 下落时跳过
    public bool isJumped;
    //掉落物的出口
    public bool isDropEnter;
    //藤蔓
    public bool isRuna;
    //传送门入口
    public bool isEnter;
    //传送门出口
    public bool isOut;
    //布局中这个格子的代码
    public string codes;

    //下层: 冰块
    public ObstacleType fudge;
    //笼子
    public ObstacleType fence;
    //石板
    public ObstacleType baffle;
    //水晶
    public ObstacleType cristal;
    //黑雾
    public ObstacleType blackFog;
    //藤蔓
    public ObstacleType luna;

    private bool _isObstacle;

    /// <summary>
    /// 格子被障碍挡住: tiles neither fall into it nor swap out of it. A cage, stone, crystal or fog on the
    /// cell always counts (the layout places them without setting the flag); every removal clears both
    /// the obstacle field and the flag. The flag alone covers the other blockers (power crystals...).
    /// </summary>
    public bool isObstacle
    {
        get { return _isObstacle || fence != null || baffle != null || cristal != null || blackFog != null; }
        set { _isObstacle = value; }
    }
}
