/*
 * Rejects every canvas raycast, so pointer events pass through this UI element.
 */
using UnityEngine;
using UnityEngine.EventSystems;
public class IgnoreRaycast:MonoBehaviour,ICanvasRaycastFilter {
	public bool IsRaycastLocationValid (Vector2 sp, Camera eventCamera) {
		return false;
	}
}
