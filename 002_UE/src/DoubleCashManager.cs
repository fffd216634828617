/*
 * Routes EasyTouch gestures for this object: drags steer the camera, and a tap on this object
 * opens the jewel purchase.
 */
using Logic;
using UnityEngine;

public class DoubleCashManager : MonoBehaviour
{
    private void OnEnable()
    {
        // Handlers are added on enable and removed on both disable and destroy. Removing an absent
        // handler is a no-op, so the double removal is harmless.
        EasyTouch.On_SimpleTap += On_SimpleTap;
        EasyTouch.On_DragStart += On_DragStart;
        EasyTouch.On_Drag += On_Drag;
    }

    private void OnDisable()
    {
        UnsubscribeEvent();
    }

    private void OnDestroy()
    {
        UnsubscribeEvent();
    }

    private void UnsubscribeEvent()
    {
        EasyTouch.On_SimpleTap -= On_SimpleTap;
        EasyTouch.On_DragStart -= On_DragStart;
        EasyTouch.On_Drag -= On_Drag;
    }

    void On_DragStart(Gesture gesture)
    {
        // Drags reach the camera whatever object they started on.
        CameraManager.Instance.On_SwipeStart(gesture);
    }
    void On_Drag(Gesture gesture)
    {
        CameraManager.Instance.On_Swipe(gesture);
    }

    private void On_SimpleTap(Gesture gesture)
    {
        //红利倍增选中
        if (gesture.pickObject == gameObject)
        {
            // Only taps picked on this GameObject get here.
            CommonTools.ShowTheJewelPurchase(CommonTools.CanPlayNow);
        }
    }
}
