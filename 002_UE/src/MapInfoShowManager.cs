/*
 * Picks the course sprite for one map entry from its map id and the current activity map. The
 * current map gets course01. Earlier maps, and later maps whose previous map's last level has been
 * played, get course02. The rest get course03.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 地图信息管理
/// </summary>
public class MapInfoShowManager : MonoBehaviour
{
    //当前地图被打开   如果是最后一张地图  需要判断最后一关有没有打开    
    /// <summary>
    /// 这张地图激活
    /// </summary>
    [HideInInspector]
    public bool IsOpenThisNow;
    /// <summary>
    /// 纯图
    /// </summary>
    private Image mImage;


    /// <summary>
    /// 等待创建下一关清单
    /// </summary>
    /// <param name="typeForOpen"></param>
    public void Init(int typeForOpen)
    {
        IsOpenThisNow = false;
        //开启关卡
        if (typeForOpen > 0)
        {
            // Map 0 and below are always open; any later map opens only once the previous map's
            // last level has been played.
            if (CommonTools.GetTheInfoOfLevel(ActiveLevelTools.ActiveLevelNow(typeForOpen - 1, ActiveLevelTools.MaxActiveLevel)) > 0)
            {
                IsOpenThisNow = true;
            }
        }
        else
        {
            IsOpenThisNow = true;
        }
        string targetSprite = Course03;
        if (typeForOpen == ActiveLevelTools.MapIdForActive)
        {
            targetSprite = Course01;
        }
        else if (typeForOpen < ActiveLevelTools.MapIdForActive)
        {
            targetSprite = Course02;
        }
        else if (IsOpenThisNow)
        {
            targetSprite = Course02;
        }
        if (mImage == null)
        {
            // The Image is fetched or added only on the first call and reused afterwards.
            mImage = GetComponent<Image>()??gameObject.AddComponent<Image>();
        }
        CommonTools.SetTheSpriteOfImage(mImage, ResourceManager.SpriteOfHero(targetSprite));
    }

    #region sprite for white

    private const string Course02 = "course02";
    private const string Course01 = "course01";
    private const string Course03 = "course03";

    #endregion
}
