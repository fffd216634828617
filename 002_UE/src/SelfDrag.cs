using System;
using UnityEngine;
using UnityEngine.Events;

/// <summary>
/// 方块自己的触摸处理: a tap on the tile raises onTap, a long press raises onLongTap (only while
/// isCanLongTap, a test setting), and a drag that starts on the tile asks dragFunc once per drag with
/// the direction the finger moved (the larger of the horizontal and vertical movement).
/// </summary>
public class SelfDrag : MonoBehaviour
{
    //是否允许长按 (TestSetting)
    public static bool isCanLongTap = false;

    //拖动的最小距离 (屏幕像素) before a direction is decided
    public static float minDragDistance = 20f;

    public Func<DragDir, bool> dragFunc;
    public UnityEvent onTap = new UnityEvent();
    public UnityEvent onLongTap = new UnityEvent();

    private bool isDragging;
    private bool hasDragged;
    private Vector2 dragStartPos;

    void OnEnable()
    {
        EasyTouch.On_SimpleTap += On_SimpleTap;
        EasyTouch.On_LongTapStart += On_LongTapStart;
        EasyTouch.On_DragStart += On_DragStart;
        EasyTouch.On_Drag += On_Drag;
        EasyTouch.On_DragEnd += On_DragEnd;
    }

    void OnDisable()
    {
        UnsubscribeEvent();
    }

    void OnDestroy()
    {
        UnsubscribeEvent();
    }

    private void UnsubscribeEvent()
    {
        EasyTouch.On_SimpleTap -= On_SimpleTap;
        EasyTouch.On_LongTapStart -= On_LongTapStart;
        EasyTouch.On_DragStart -= On_DragStart;
        EasyTouch.On_Drag -= On_Drag;
        EasyTouch.On_DragEnd -= On_DragEnd;
        isDragging = false;
    }

    private void On_SimpleTap(Gesture gesture)
    {
        if (gesture.pickObject == gameObject)
        {
            onTap.Invoke();
        }
    }

    private void On_LongTapStart(Gesture gesture)
    {
        if (isCanLongTap && gesture.pickObject == gameObject)
        {
            onLongTap.Invoke();
        }
    }

    private void On_DragStart(Gesture gesture)
    {
        if (gesture.pickObject != gameObject)
        {
            return;
        }
        isDragging = true;
        hasDragged = false;
        dragStartPos = gesture.startPosition;
    }

    private void On_Drag(Gesture gesture)
    {
        if (!isDragging || hasDragged)
        {
            return;
        }
        Vector2 move = gesture.position - dragStartPos;
        if (Mathf.Abs(move.x) < minDragDistance && Mathf.Abs(move.y) < minDragDistance)
        {
            return;
        }
        // One swap per drag, whatever dragFunc answers.
        hasDragged = true;
        DragDir dir;
        if (Mathf.Abs(move.x) >= Mathf.Abs(move.y))
        {
            dir = move.x > 0 ? DragDir.RIGHT : DragDir.LEFT;
        }
        else
        {
            dir = move.y > 0 ? DragDir.UP : DragDir.DOWN;
        }
        if (dragFunc != null)
        {
            dragFunc(dir);
        }
    }

    private void On_DragEnd(Gesture gesture)
    {
        if (!isDragging)
        {
            return;
        }
        // A short drag that ended before reaching minDragDistance still counts from its end point.
        On_Drag(gesture);
        isDragging = false;
    }
}
