using UnityEngine;

/// <summary>
/// 障碍物 (冰块, 笼子, 石板, 水晶, 黑雾, 藤蔓) 挂在它的格子物体上: its level (hits left) and its element row
/// </summary>
public class ObstacleType : MonoBehaviour
{
    /// <summary>
    /// 渲染层级: a background obstacle is drawn under the tiles and the effects flying over it
    /// </summary>
    public const int BGSortingOrder = -1;

    //障碍的等级, 每次被打掉一级
    public int level;
    //障碍的元素信息
    public ElementInfo eleInfo;

    public ObstacleType Init(int lvl, ElementInfo info)
    {
        level = lvl;
        eleInfo = info;
        return this;
    }

    /// <summary>
    /// 设为背景: puts every renderer of the obstacle on the background sorting order
    /// </summary>
    public ObstacleType SetBG()
    {
        Renderer[] renderers = GetComponentsInChildren<Renderer>(true);
        for (int i = 0; i < renderers.Length; i++)
        {
            renderers[i].sortingOrder = BGSortingOrder;
        }
        return this;
    }
}
