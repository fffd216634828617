using UnityEngine;

/// <summary>
/// 地图上新角色出现的位置（CommonTools.RoleGetForNewPlaceDictionary 按名字存放）
/// </summary>
public class RoleGetForNew : MonoBehaviour
{
}
