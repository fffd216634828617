/*
 * Lets canvas raycasts hit this UI element only while MainControl.Instance.IsCanClickUI() returns
 * true.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class IgnoreRaycastForLevelScene :MonoBehaviour,ICanvasRaycastFilter
{
    public bool IsRaycastLocationValid(Vector2 sp, Camera eventCamera)
    {
        return MainControl.Instance.IsCanClickUI();
    }


}
