// Stand-in for EasyTouch (Hedgehog Team EasyTouch): turns the player's touch (Input) into tap, long tap, drag and swipe events.
using UnityEngine;

public class EasyTouch : MonoBehaviour
{
    public delegate void TouchStartHandler(Gesture gesture);
    public delegate void TouchUpHandler(Gesture gesture);
    public delegate void SimpleTapHandler(Gesture gesture);
    public delegate void LongTapStartHandler(Gesture gesture);
    public delegate void LongTapHandler(Gesture gesture);
    public delegate void LongTapEndHandler(Gesture gesture);
    public delegate void DragStartHandler(Gesture gesture);
    public delegate void DragHandler(Gesture gesture);
    public delegate void DragEndHandler(Gesture gesture);
    public delegate void SwipeStartHandler(Gesture gesture);
    public delegate void SwipeHandler(Gesture gesture);
    public delegate void SwipeEndHandler(Gesture gesture);

    private static TouchStartHandler _touchStart;
    private static TouchUpHandler _touchUp;
    private static SimpleTapHandler _simpleTap;
    private static LongTapStartHandler _longTapStart;
    private static LongTapHandler _longTap;
    private static LongTapEndHandler _longTapEnd;
    private static DragStartHandler _dragStart;
    private static DragHandler _drag;
    private static DragEndHandler _dragEnd;
    private static SwipeStartHandler _swipeStart;
    private static SwipeHandler _swipe;
    private static SwipeEndHandler _swipeEnd;

    // Subscribing makes sure the EasyTouch object exists, as a scene holding it would.
    public static event TouchStartHandler On_TouchStart { add { Ensure(); _touchStart += value; } remove { _touchStart -= value; } }
    public static event TouchUpHandler On_TouchUp { add { Ensure(); _touchUp += value; } remove { _touchUp -= value; } }
    public static event SimpleTapHandler On_SimpleTap { add { Ensure(); _simpleTap += value; } remove { _simpleTap -= value; } }
    public static event LongTapStartHandler On_LongTapStart { add { Ensure(); _longTapStart += value; } remove { _longTapStart -= value; } }
    public static event LongTapHandler On_LongTap { add { Ensure(); _longTap += value; } remove { _longTap -= value; } }
    public static event LongTapEndHandler On_LongTapEnd { add { Ensure(); _longTapEnd += value; } remove { _longTapEnd -= value; } }
    public static event DragStartHandler On_DragStart { add { Ensure(); _dragStart += value; } remove { _dragStart -= value; } }
    public static event DragHandler On_Drag { add { Ensure(); _drag += value; } remove { _drag -= value; } }
    public static event DragEndHandler On_DragEnd { add { Ensure(); _dragEnd += value; } remove { _dragEnd -= value; } }
    public static event SwipeStartHandler On_SwipeStart { add { Ensure(); _swipeStart += value; } remove { _swipeStart -= value; } }
    public static event SwipeHandler On_Swipe { add { Ensure(); _swipe += value; } remove { _swipe -= value; } }
    public static event SwipeEndHandler On_SwipeEnd { add { Ensure(); _swipeEnd += value; } remove { _swipeEnd -= value; } }

    private static EasyTouch _instance;

    /// <summary>The one EasyTouch object; made (and kept across scene loads) when first needed.</summary>
    public static EasyTouch instance
    {
        get
        {
            Ensure();
            return _instance;
        }
    }

    private static void Ensure()
    {
        if (_instance != null) return;
        var go = new GameObject("EasyTouch");
        Object.DontDestroyOnLoad(go);
        _instance = go.AddComponent<EasyTouch>();
    }

    static EasyTouch()
    {
        EngineHost.BeforeUpdate += Poll;
    }

    /// <summary>Pixels the finger may move and still count as still (tap, long tap).</summary>
    public float StationnaryTolerance = 15f;

    /// <summary>Seconds a still finger must stay down to make a long tap.</summary>
    public float longTapTime = 1f;

    public bool enable = true;

    public static void SetEnabled(bool enable)
    {
        instance.enable = enable;
    }

    public static bool GetEnabled()
    {
        return instance.enable;
    }

    public static void SetlongTapTime(float time)
    {
        instance.longTapTime = time;
    }

    // The gesture in progress (one finger).
    private enum Moving { None, Drag, Swipe }
    private bool _down;
    private Vector2 _start;
    private Vector2 _last;
    private float _time;
    private GameObject _pick;
    private Moving _moving;
    private bool _longTapping;
    private bool _longTapped;

    // Once a frame, before any Update: reads the finger and raises what it did.
    private static void Poll()
    {
        EasyTouch et = _instance;
        if (et == null) return;
        try
        {
            et.Step();
        }
        catch (System.Exception e)
        {
            Debug.LogError("EasyTouch: a gesture handler failed: " + e);
        }
    }

    private void Step()
    {
        if (!enable || !gameObject.activeInHierarchy)
        {
            _down = false;   // a gesture cut by disabling is dropped, not finished
            return;
        }

        bool fingerDown;
        Vector2 pos;
        ReadFinger(out fingerDown, out pos);

        if (fingerDown && !_down)
        {
            _down = true;
            _start = pos;
            _last = pos;
            _time = 0f;
            _moving = Moving.None;
            _longTapping = false;
            _longTapped = false;
            _pick = PickAt(pos);
            Raise(_touchStart, pos, Vector2.zero);
            return;
        }
        if (!_down) return;

        if (fingerDown)
        {
            _time += Time.unscaledDeltaTime;
            Vector2 delta = pos - _last;
            _last = pos;

            if (_moving == Moving.None && Vector2.Distance(pos, _start) > StationnaryTolerance)
            {
                if (_longTapping)
                {
                    _longTapping = false;
                    Raise(_longTapEnd, pos, delta);
                }
                if (_pick != null)
                {
                    _moving = Moving.Drag;
                    Raise(_dragStart, pos, delta);
                    Raise(_drag, pos, delta);
                }
                else
                {
                    _moving = Moving.Swipe;
                    Raise(_swipeStart, pos, delta);
                    Raise(_swipe, pos, delta);
                }
                return;
            }
            if (_moving != Moving.None)
            {
                if (delta != Vector2.zero)
                {
                    if (_moving == Moving.Drag) Raise(_drag, pos, delta);
                    else Raise(_swipe, pos, delta);
                }
                return;
            }
            if (_longTapping)
            {
                Raise(_longTap, pos, delta);
            }
            else if (!_longTapped && _time >= longTapTime)
            {
                _longTapping = true;
                _longTapped = true;
                Raise(_longTapStart, pos, delta);
            }
            return;
        }

        // released
        _down = false;
        Vector2 d = pos - _last;
        if (_moving == Moving.Drag) Raise(_dragEnd, pos, d);
        else if (_moving == Moving.Swipe) Raise(_swipeEnd, pos, d);
        if (_longTapping) Raise(_longTapEnd, pos, d);
        Raise(_touchUp, pos, d);
        if (_moving == Moving.None && !_longTapped) Raise(_simpleTap, pos, d);
    }

    // First touch, else the left mouse button; a finger lifted this frame is up at its last position.
    private void ReadFinger(out bool fingerDown, out Vector2 pos)
    {
        if (Input.touchCount > 0)
        {
            // Only the first touch is read, so extra fingers are ignored; EasyTouch itself tracks
            // several fingers and raises two-finger gestures, none of which this stub raises.
            Touch t = Input.GetTouch(0);
            pos = t.position;
            fingerDown = t.phase != TouchPhase.Ended && t.phase != TouchPhase.Canceled;
            return;
        }
        if (Input.GetMouseButton(0))
        {
            pos = new Vector2(Input.mousePosition.x, Input.mousePosition.y);
            fingerDown = true;
            return;
        }
        pos = _last;
        fingerDown = false;
    }

    private static GameObject PickAt(Vector2 screen)
    {
        Camera cam = Camera.main;
        if (cam == null) return null;
        return EngineHost.Pick(cam.ScreenToWorldPoint(new Vector3(screen.x, screen.y, 0f)));
    }

    private void Raise(System.Delegate handlers, Vector2 pos, Vector2 delta)
    {
        if (handlers == null) return;
        var g = new Gesture
        {
            pickObject = _pick,
            position = pos,
            startPosition = _start,
            deltaPosition = delta,
            actionTime = _time
        };
        // Each handler on its own, so one failing handler does not hide the gesture from the others.
        foreach (System.Delegate h in handlers.GetInvocationList())
        {
            try
            {
                h.DynamicInvoke(g);
            }
            catch (System.Reflection.TargetInvocationException e)
            {
                Debug.LogError("EasyTouch: a gesture handler failed: " + e.InnerException);
            }
        }
    }
}
