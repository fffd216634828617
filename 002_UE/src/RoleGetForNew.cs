using UnityEngine;

/// <summary>
/// 地图上新角色出现的位置; registers itself by its GameObject name in CommonTools.RoleGetForNewPlaceDictionary
/// </summary>
public class RoleGetForNew : MonoBehaviour
{
    void Awake()
    {
        if (!CommonTools.RoleGetForNewPlaceDictionary.ContainsKey(name))
        {
            CommonTools.RoleGetForNewPlaceDictionary.Add(name, this);
        }
    }

    void OnDestroy()
    {
        // A reloaded map registers its own markers again.
        RoleGetForNew registered;
        if (CommonTools.RoleGetForNewPlaceDictionary.TryGetValue(name, out registered) && registered == this)
        {
            CommonTools.RoleGetForNewPlaceDictionary.Remove(name);
        }
    }
}
