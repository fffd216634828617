/*
 * Holds the 2D colliders that bound the camera and lets callers shift one of them vertically
 * according to a count.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 控制每张地图有许多的关卡的相机的类
/// </summary>
public class CameraForNotUseEasyManager : MonoBehaviour
{
    public static CameraForNotUseEasyManager Instance;

    /// <summary>
    /// 碰撞体的集合
    /// </summary>
    public List<Collider2D> TranForColliderList;

    private void Awake()
    {
        Instance = this;
    }

    /// <summary>
    /// 根据关卡的数量设置集合碰撞体的位置
    /// </summary>
    /// <param name="index"></param>
    /// <param name="offset"></param>
    public void SetTheCameraCollider(int index, float offset)
    {
        if (index >= TranForColliderList.Count) return;
        var vector3 = TranForColliderList[index].bounds.size; //缩放
        // The offset y becomes the collider height times (1 - offset / 3): with a height of 6,
        // offset 0 keeps 6, offset 1 gives 4 and offset 3 gives 0.
        TranForColliderList[index].offset = new Vector2(0, vector3.y * (1 - offset / 3));
    }

    public void OnDestroy()
    {
        Instance = null;
    }
}
