using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// 用于挑战每张活动地图的界面
/// </summary>
public class ItemForScelectTheActivityLevelManager : MonoBehaviour, IPointerClickHandler, ICanvasRaycastFilter
{
    [SerializeField] private Image _myMapImage; //当前的地图的图片

    private ActivityMapInformation _myActivityMapInformation; //地图内容

    private int _typeMap; //mode内容

    //活动内容
    private NetActiveInfo _netActive;

    /// <summary>
    /// 初始化当前的活动信息
    /// </summary>
    /// <param name="netActive"></param>
    public void Init(NetActiveInfo netActive)
    {
        _netActive = netActive;
        var configId = _netActive.configId;
        // The event's map is the row of the same ConfigId; an event with no row has no map, so its
        // item is not shown.
        var ampInformation = CSVDataInfo.ActivityMapInfor.FirstOrDefault(item => item.ConfigId == configId);
        gameObject.SetActive(ampInformation != null);
        if (ampInformation != null)
            Init(ampInformation);
    }

    /// <summary>
    /// 初始化当前的活动信息
    /// </summary>
    /// <param name="ampInformation"></param>
    public void Init(ActivityMapInformation ampInformation)
    {
        _myActivityMapInformation = ampInformation;
        // The object is renamed to the config IdType, so other code can find it by that name.
        name = _myActivityMapInformation.IdType.ToString();

        Init(ResourceManager.SpriteOfHero(_myActivityMapInformation.MapIcon), _myActivityMapInformation.MapType);
    }

    private void Init(Sprite mapImage, int typeMap)
    {
        _typeMap = typeMap;

        CommonTools.SetTheSpriteOfImage(_myMapImage, mapImage);
    }

    #region 接口响应

    public void OnPointerClick(PointerEventData eventData)
    {
        //本次活动的活动信息
        ActiveLevelTools.CurrentActiveInfo = _netActive;
        ScelectTheMapUiManager.Instance.AskTheSeverforActive(_netActive, _myActivityMapInformation);
    }

    /// <summary>
    /// Every point inside the rect counts as a hit.
    /// </summary>
    public bool IsRaycastLocationValid(Vector2 sp, Camera eventCamera)
    {
        return true;
    }

    #endregion
}
