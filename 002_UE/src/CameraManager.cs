/*
 * Drives an orthographic map camera: swipes store a target point in _tempTouchPos, and each
 * Update, when CommonTools.CanMoveTheCameraForMapScene allows, eases the camera toward it on the
 * axes MyAxis picks. After that it clamps the view inside the TopLeft/BottomRight rectangle and
 * pulls it back from the top and bottom edges. Start must run before any gesture is handled,
 * because it caches the camera, the corner positions and the screen-to-world scale that the drag
 * math uses. Other code can retarget the camera through the FollowMyTarget overloads and
 * ComeBackTheOriginPos, or tween orthographicSize with FocusToMyTarget and ResetTheCameraSize,
 * which Update advances every frame.
 */
using UnityEngine;
using UnityEngine.Events;
using System;
using System.Collections;
using JetBrains.Annotations;

/// <summary>
/// Camera manager 2D.
/// 地图镜头管理
/// 处理镜头跟随为主
/// 第一，自由化2D镜头
/// 第二，触碰有反弹，可制造不同反弹力度（范围调整）
/// 第三，有限制，会复位
/// 使用依赖 EasyTouch
/// </summary>
public class CameraManager : MonoBehaviour {
    
    /// <summary>
    /// 单例模式
    /// </summary>
    public static CameraManager Instance;

    /// <summary>
    /// 镜头标准Y轴
    /// </summary>
    private const float OriginY = 0.3f;

    /// <summary>
    /// 地图左上角
    /// </summary>
    public Transform TopLeft;

    /// <summary>
    /// 地图右下角
    /// </summary>
    public Transform BottomRight;

    /// <summary>
    /// 镜头灵敏度
    /// </summary>
    public float ScrollSpeed = 8f;

    /// <summary>
    /// 镜头移动速度
    /// </summary>
    public float CrashSpeed = 5f;

    /// <summary>
    /// 镜头远近
    /// </summary>
    public float ClippingPlanesFar = 500f;

    /// <summary>
    /// 镜头可移动轴
    /// </summary>
    public AxisChose MyAxis = AxisChose.OnlyAxis_Y;

    /// <summary>
    /// 记录右下角
    /// </summary>
    private Vector3 _bRPos;

    /// <summary>
    /// 记录左上角
    /// </summary>
    private Vector3 _tLPos;

    /// <summary>
    /// 摄像机
    /// </summary>
    private Camera _mCamera;

    /// <summary>
    /// 摄像机位置
    /// </summary>
    private Vector3 _mPosition;

    /// <summary>
    /// 摄像机位置
    /// </summary>
    private Vector3 _curPosition;

    /// <summary>
    /// 摄像机大小
    /// </summary>
    private float _mViewSize;

    /// <summary>
    /// 屏幕一像素对应的世界距离
    /// </summary>
    private float _mSwSet;

    /// <summary>
    /// 移动组件
    /// </summary>
    private Vector3 _lastTouchPos;
    private Vector3 _curTouchPos;
    private Vector3 _endTouchPos;
    /// <summary>
    /// _tempTouchPos is the point the camera eases toward. Swipes store the negated drag result
    /// here, while FollowMyTarget and ComeBackTheOriginPos store world positions directly.
    /// </summary>
    private Vector3 _tempTouchPos;
    /// <summary>
    /// These are the previous pinch finger positions. Vector2.zero means there is no previous
    /// sample, so the first moving frame of a pinch only records positions.
    /// </summary>
    private Vector2 _lastFingerPos1;
    private Vector2 _lastFingerPos2;
    private float _moveSpeed;
    /// <summary>
    /// _crashDistance is the release speed in screen pixels per second, measured from the
    /// touch-down point.
    /// </summary>
    private float _crashDistance;

    /// <summary>
    /// 镜头最大size
    /// </summary>
    public float MaxCameraSize;

    /// <summary>
    /// 镜头最小size
    /// </summary>
    public float MinCameraSize ;

    /// <summary>
    /// 原始坐标
    /// </summary>
    private Vector3 _offset;

    /// <summary>
    /// 移动状态判断
    /// </summary>
    private bool _isMobile;

    /// <summary>
    /// 移动判断
    /// </summary>
    private bool _isMouseMove;

    /// <summary>
    /// 是否取消
    /// </summary>
    private bool _cancelMove;

    /// <summary>
    /// 起始时间
    /// </summary>
    private float _beginTime;

    /// <summary>
    /// 终止时间
    /// </summary>
    private float _endTime;

    /// <summary>
    /// Seconds accumulated while a single finger is down in MoveInMobile. Once it passes 0.06 it
    /// clears _isMouseMove, so panning resumes after a pinch.
    /// </summary>
    private float times;

    /// <summary>
    /// X坐标
    /// </summary>
    private float _camX;

    /// <summary>
    /// Y坐标
    /// </summary>
    private float _camY;

    /// <summary>
    /// 原始速度
    /// </summary>
    private float _myOriginSpeed;

    /// <summary>
    /// 适配镜头大小
    /// </summary>
    private Vector3 _mSizeViewToWorld;

    /// <summary>
    /// 设为大小
    /// </summary>
    private float _screenToView;

    /// <summary>
    /// 地图
    /// </summary>
    public Transform Map;

    /// <summary>
    /// 镜头跟随物体
    /// </summary>
    public Transform TargetFollow;

    /// <summary>
    /// 焦点判断
    /// </summary>
    private bool _isFocus;

    /// <summary>
    /// 重新设置相机
    /// </summary>
    private bool _isReset;

    /// <summary>
    /// 焦点速度
    /// </summary>
    private float _focusSpeed;

    /// <summary>
    /// 目标镜头大小
    /// </summary>
    private float _mSize;

    #region 监听手势部分
    [UsedImplicitly]
    void OnEnable()
    {
        // OnDisable and OnDestroy remove these same three handlers, so a disabled or destroyed
        // camera receives no swipe callbacks.
        EasyTouch.On_SwipeStart += On_SwipeStart;
        EasyTouch.On_Swipe += On_Swipe;
        EasyTouch.On_SwipeEnd += On_SwipeEnd;
    }

    [UsedImplicitly]
    void OnDisable()
    {
        UnsubscribeEvent();
    }

    [UsedImplicitly]
    void OnDestroy()
    {
        UnsubscribeEvent();
        // Clears the static reference so lookups of Instance see null after the camera is
        // destroyed.
        Instance = null;
    }

    void UnsubscribeEvent()
    {
        EasyTouch.On_SwipeStart -= On_SwipeStart;
        EasyTouch.On_Swipe -= On_Swipe;
        EasyTouch.On_SwipeEnd -= On_SwipeEnd;
    }

    public void On_SwipeStart(Gesture gesture)
    {
        // Gestures are ignored while CommonTools.CanMoveTheEasyTouch is false. Start, move and end
        // map onto the same down, swipe and up handlers that the mouse path uses.
        if (CommonTools.CanMoveTheEasyTouch)
        {
            SetMouseDownAction(gesture.position);
        }
    }

    public void On_Swipe(Gesture gesture)
    {
        if (CommonTools.CanMoveTheEasyTouch)
        {
            SetTheMouseSwipe(gesture.position);
        }
    }

    public void On_SwipeEnd(Gesture gesture)
    {
        if (CommonTools.CanMoveTheEasyTouch)
        {
            SetTheMouseUpAction(gesture.position);
        }
    }
    #endregion

    [UsedImplicitly]
    void Awake()
    {
        // Only the first instance is stored. Later ones still run but cannot be reached through
        // Instance.
        if (Instance == null)
        {
            Instance = this;
        }

        // This runs in Awake, before Start copies the BottomRight and TopLeft positions into
        // _bRPos and _tLPos, so the map-scene bounds are in place when they are cached.
        SetTheSideOfMyCamera();

        //判断手机

        if (Application.platform == RuntimePlatform.Android ||
            Application.platform == RuntimePlatform.IPhonePlayer)
        {
            _isMobile = true;
        }
        else
        {
            _isMobile = false;
        }
    }

    [UsedImplicitly]
    void Start()
    {
        // Zero inspector values fall back to defaults. Negative values pass through unchanged,
        // because only the absolute value is tested against zero.
        if (Math.Abs(ClippingPlanesFar) <= 0) { ClippingPlanesFar = 500f; }
        if (Math.Abs(ScrollSpeed) <= 0) { ScrollSpeed = 10f; }
        if (Math.Abs(CrashSpeed) <= 0) { CrashSpeed = 2f; }

        //获取摄像机
        _mCamera = GetComponent<Camera>();
        _mPosition = _mCamera.transform.localPosition;
        _curPosition = _mPosition;
        _camX = _curPosition.x;
        _camY = _curPosition.y;
        _tempTouchPos = _mPosition;
        // _myOriginSpeed keeps the inspector CrashSpeed so that swipes can restore it after
        // FollowMyTarget or ComeBackTheOriginPos has changed it.
        _myOriginSpeed = CrashSpeed;

        //设置远近
        _mCamera.farClipPlane = ClippingPlanesFar;
        // The near plane is the negative of the far plane, so with far at 500 the camera renders
        // depths from -500 to 500 around its own z, including objects behind it.
        _mCamera.nearClipPlane = -_mCamera.farClipPlane;

        //位置参考
        _bRPos = BottomRight.position;
        // The world corners are cached once here. Moving TopLeft or BottomRight later does not
        // change the clamp bounds.
        _tLPos = TopLeft.position;

        //设置窗口大小状态
        GetSizeState();

        //Move camera
        Invoke("FollowMyTarget", 0.2f);
    }

    /// <summary>
    /// 设置我的镜头范围（左上，右下）
    /// </summary>
    private void SetTheSideOfMyCamera()
    {
        // In the map scene the bound markers are put at fixed local positions: x from -3.75 to
        // 3.75 and y from -5 to 51, relative to their parent.
        if (CommonTools.IsThisSceneIsNeed(SceneManager.SceneMap))
        {
            BottomRight.localPosition = new Vector3(3.75f, -5f, 0);
            TopLeft.localPosition = new Vector3(-3.75f, 51, 0);
        }
    }


    /// <summary>
    /// Caches three scale values from the camera as it is now: _mSizeViewToWorld is the visible
    /// world width and height, _mSwSet is the world length of one screen pixel, and _screenToView
    /// is the viewport length of a one-pixel diagonal step. For example, orthographicSize 5 at 16:9
    /// gives a visible area of about 17.8 by 10 units. These values are computed only from Start,
    /// so later orthographicSize changes are not reflected in them.
    /// </summary>
    private void GetSizeState()
    {
        //窗口大小
        _mSizeViewToWorld = _mCamera.ViewportToWorldPoint(new Vector3(1, 1, 0)) - _mCamera.ViewportToWorldPoint(new Vector3(0, 0, 0));
        //实际相差画面大小
        _mSwSet = Vector3.Distance(_mCamera.ScreenToWorldPoint(new Vector3(0, 0, 0)), _mCamera.ScreenToWorldPoint(new Vector3(1, 0, 0)));
        _screenToView = Vector3.Distance(_mCamera.ScreenToViewportPoint(new Vector3(1, 1, 0)), _mCamera.ScreenToViewportPoint(new Vector3(0, 0, 0)));

    }

    [UsedImplicitly]
    void Update()
    {
        // Panning only runs when the map-scene check passes, while the focus and size tweens below
        // advance every frame regardless.
        if (CommonTools.CanMoveTheCameraForMapScene())
        {
            CameraActionCtrl();
        }
        FocusTheView();
        ResetTheCameraSizeNow();
    }

    /// <summary>
    /// 镜头移动
    /// </summary>
    private void CameraActionCtrl()
    {
        //镜头位置位移  

        OffsetTheCameraPos();
    }

    /// <summary>
    /// 电脑端操作 Start
    /// 鼠标点击地图移动
    /// </summary>
    private void MoveOnPc()
    {
        // Mirrors the EasyTouch handlers using mouse button 0: pressing records the anchor,
        // holding updates the drag target, and releasing finishes it.
        if (Input.GetMouseButtonDown(0))
        {
            SetMouseDownAction(Input.mousePosition);
        }
        else if (Input.GetMouseButton(0))
        {
            SetTheMouseSwipe(Input.mousePosition);
        }
        else if (Input.GetMouseButtonUp(0))
        {
            SetTheMouseUpAction(Input.mousePosition);
        }
    }
    #region 滚轮操作
    /// <summary>
    /// 设置镜头大小
    /// </summary>
    /// <param name="mouseScrollWheelValue">滚轮的变化量</param>
    [UsedImplicitly]
    private void SetTheSizeOfCamera(float mouseScrollWheelValue)
    {
        if (Math.Abs(mouseScrollWheelValue) > 0)
        {
            if (_mViewSize >= MinCameraSize && _mViewSize <= MaxCameraSize)
            {
                // Each wheel unit changes the size by 50. It is subtracted, so scrolling up
                // shrinks the view and zooms in. For example, size 20 with a wheel value of 0.1
                // becomes 15.
                _mViewSize -= mouseScrollWheelValue * 50f;
            }
            else if (_mViewSize < MinCameraSize)
            {
                _mViewSize = MinCameraSize;
            }
            else if (_mViewSize > MaxCameraSize)
            {
                _mViewSize = MaxCameraSize;
            }
        }
        // The clamp catches a step that overshoots the range. For example, size 12 with Min 10 and
        // a wheel value of 0.1 would give 7, which becomes 10.
        _mViewSize = Mathf.Clamp(_mViewSize, MinCameraSize, MaxCameraSize);
        _mCamera.orthographicSize = _mViewSize;
    }
    #endregion
    #region 操作Mouse的坐标
    /// <summary>
    /// 获取Mouse坐标点
    /// </summary>
    /// <param name="touchVector3">触碰位置</param>
    private void SetTheMouseUpAction(Vector3 touchVector3)
    {
        _endTime = Time.realtimeSinceStartup;
        _curTouchPos = touchVector3;
        // Pixels travelled divided by seconds held. For example, 600 pixels in 0.3 seconds gives
        // 2000.
        _crashDistance = Vector3.Distance(_curTouchPos, _lastTouchPos) / (_endTime - _beginTime);

        // For a quick flick (over 1500 pixels per second within 0.2 seconds), the target and speed
        // from the last swipe frame are kept. Otherwise the target is recomputed from the release
        // point and the inspector speed is restored.
        if (_crashDistance > 1500 && _endTime - _beginTime <= 0.2f)
        {
        }
        else
        {
            _endTouchPos = (_curTouchPos - _lastTouchPos) * _mSwSet + _offset;               //结束删除点记录
            CrashSpeed = _myOriginSpeed;
        }

        // Negating turns the stored value back into a camera position. The camera moves opposite
        // to the drag, so the map appears to follow the finger.
        _tempTouchPos = -_endTouchPos;                                                      //记录最终删除值
        // Every release ends by refreshing which Map sections are active for the camera's current
        // height.
        CheckEffect();
    }

    /// <summary>
    /// 检查道具效果
    /// </summary>
    public void CheckEffect() 
    {
        // Outside the map scene the sections are left untouched.
        if (!CommonTools.IsThisSceneIsNeed(SceneManager.SceneMap)) 
        {
            return;
        }

        int tempIndex = Map.childCount;
        // Map children are assumed ordered from bottom to top; the first child above the camera
        // picks the index, and the child count is kept when none is above, so the top section shows.
        for (int i = 0; i < Map.childCount; i++)
        {
            if (_mCamera.transform.position.y < Map.GetChild(i).position.y)
            {
                tempIndex = i;
                break;
            }
        }

        for (int i = 0; i < Map.childCount; i++) 
        {
            // Only the first child above the camera and the child just below it keep their first
            // grandchild active. For example, with the camera at y 12 and children at y 0, 10, 20
            // and 30, the index is 2, so children 1 and 2 stay on while 0 and 3 are hidden.
            // Children without grandchildren are skipped.
            if (i == tempIndex || i == tempIndex - 1)
            {
                if (Map.GetChild(i).childCount > 0)
                {
                    Map.GetChild(i).GetChild(0).gameObject.SetActive(true);
                }
            }
            else
            {
                if (Map.GetChild(i).childCount > 0)
                {
                    Map.GetChild(i).GetChild(0).gameObject.SetActive(false);
                }
            }
        }
    }

    /// <summary>
    /// 设置Mouse长按
    /// </summary>
    /// <param name="touchVector3">触碰位置</param>
    private void SetTheMouseSwipe(Vector3 touchVector3)
    {
        // Every swipe frame restores the inspector speed, overriding any speed a FollowMyTarget
        // call set.
        CrashSpeed = _myOriginSpeed;
        _curTouchPos = touchVector3;
        // The drag in pixels is scaled to world units and added to the negated start position. For
        // example, with the camera at y 10, dragging up 200 pixels at 0.02 units per pixel gives
        // -10 + 4 = -6, which becomes a target y of 6 once negated.
        _endTouchPos = (_curTouchPos - _lastTouchPos) * _mSwSet + _offset;
        _tempTouchPos = -_endTouchPos;
    }

    /// <summary>
    /// 鼠标点到屏幕的中心点
    /// </summary>
    /// <param name="touchVector3">触碰位置</param>
    private void SetMouseDownAction(Vector3 touchVector3)
    {
        _beginTime = Time.realtimeSinceStartup;
        // The start time feeds the release-speed check. _offset stores the negated local position,
        // so the drag formula measures from where the camera was when the touch began.
        _lastTouchPos = touchVector3;
        //don't change if you don't want to change z value,don't move camera
        _offset = -_mCamera.transform.localPosition;
    }
    #endregion
    /// <summary>
    /// Move in the phone
    /// mobile
    /// </summary>
    private void MoveInMobile() {
        // With no touches, _cancelMove is set so that a later single touch can pan. A pinch clears
        // it until both fingers end, so the finger left after a pinch does not pan.
        if (Input.touchCount < 1) { _cancelMove = true; }
	
		//One finger move
		if (Input.touchCount == 1 && _cancelMove) {
            times += Time.deltaTime;

            // After 0.06 seconds of single-finger input, _isMouseMove clears and
            // OffsetTheCameraPos moves the camera again.
            if (times > 0.06f) { _isMouseMove = false; }

			// The pinch history is dropped so the next pinch starts without a previous sample.
			_lastFingerPos1 = Vector2.zero;
			_lastFingerPos2 = Vector2.zero;

		    if (Input.GetTouch(0).phase == TouchPhase.Began) {
                SetMouseDownAction(Input.GetTouch(0).position);
		    } else if (Input.GetTouch(0).phase == TouchPhase.Moved) {
                SetTheMouseSwipe(Input.GetTouch(0).position);                
            }else if(Input.GetTouch(0).phase == TouchPhase.Ended){
                SetTheMouseUpAction(Input.GetTouch(0).position);
            }
        }
    }
    #region 两种操作 Fingers
    /// <summary>
    /// 手持两个手指
    /// </summary>
    [UsedImplicitly]
    private void SetTheTwoFingersTOuch() {
        // Requires at least two active touches, because GetTouch(1) is read.
        _cancelMove = false;
        if (Input.GetTouch(0).phase == TouchPhase.Began && Input.GetTouch(1).phase == TouchPhase.Began)
        {
            // While this flag is set, OffsetTheCameraPos skips panning for the length of the
            // pinch.
            _isMouseMove = true;
            _lastFingerPos1 = Vector2.zero;
            _lastFingerPos2 = Vector2.zero;
        }
        else if (Input.GetTouch(0).phase == TouchPhase.Moved || Input.GetTouch(1).phase == TouchPhase.Moved)
        {
            _endTime = Time.realtimeSinceStartup;	
            Vector2 newFingerPos1 = Input.GetTouch(0).position;
            Vector2 newFingerPos2 = Input.GetTouch(1).position;
            // v is the change in finger spacing in pixels. Scaling it by _screenToView and
            // ScrollSpeed gives the zoom rate; for example, 20 pixels at 0.0015 and speed 8 gives
            // 0.24.
            float v = Mathf.Abs(Vector2.Distance(_lastFingerPos1, _lastFingerPos2) - Vector2.Distance(newFingerPos1, newFingerPos2));
            _moveSpeed = v * _screenToView * ScrollSpeed;
            // This is skipped while the stored positions are still zero, so the spacing is not
            // measured from the origin. The positions are recorded below either way.
            if (_lastFingerPos1.x != 0 && _lastFingerPos1.y != 0 && _lastFingerPos2.x != 0 && _lastFingerPos2.y != 0) {
                if (IsEnlarge(_lastFingerPos1, _lastFingerPos2, newFingerPos1, newFingerPos2)) {
                    // Spreading the fingers lerps the size toward MinCameraSize, and pinching
                    // lerps it toward MaxCameraSize. When one _moveSpeed step would pass the
                    // limit, the size snaps to that limit.
                    if (_mViewSize - _moveSpeed > MinCameraSize) {
                        _mViewSize = Mathf.Lerp(_mViewSize, MinCameraSize, (Time.deltaTime * _moveSpeed));
                    }
                    else {
                        _mViewSize = MinCameraSize;
                    }
                }
                else {
                    if (_mViewSize + _moveSpeed < MaxCameraSize) {
                        _mViewSize = Mathf.Lerp(_mViewSize, MaxCameraSize, (Time.deltaTime * _moveSpeed));
                    }
                    else {
                        _mViewSize = MaxCameraSize;
                    }	
                }
                _mViewSize = Mathf.Clamp(_mViewSize, MinCameraSize, MaxCameraSize);
                _mCamera.orthographicSize = _mViewSize;

            }
            _lastFingerPos1 = newFingerPos1;
            _lastFingerPos2 = newFingerPos2;
        }
        else if (Input.GetTouch(0).phase == TouchPhase.Ended) 
        {
            if (Input.GetTouch(1).phase == TouchPhase.Ended)
            {
                _cancelMove = true;
            }
        }
    }
    #endregion
    #region 操作物体的坐标
    /// <summary>
    ///  Offset the camera pos
    /// </summary>
    public void OffsetTheCameraPos() {
        _curPosition = _mCamera.transform.position;

        // A pinch sets _isMouseMove and blocks easing here, but the bounds clamp below still runs.
        if (!_isMouseMove)
        {
            // The lerp factor is deltaTime * CrashSpeed * aspect * 2. At 60 fps, speed 5 and 16:9,
            // it is about 0.3, so each frame covers roughly 30% of the remaining distance.
            _camX = Mathf.Lerp(_curPosition.x, _tempTouchPos.x, Time.deltaTime * CrashSpeed * _mSizeViewToWorld.x / _mSizeViewToWorld.y * 2);
            _camY = Mathf.Lerp(_curPosition.y, _tempTouchPos.y, Time.deltaTime * CrashSpeed * _mSizeViewToWorld.x / _mSizeViewToWorld.y * 2);

            // MyAxis picks which eased coordinates are applied. The rest keep their current value,
            // so the default OnlyAxis_Y moves the camera vertically only.
            switch (MyAxis) 
            {
                case AxisChose.NoAxis:
                    _mCamera.transform.localPosition = new Vector3(_camX, _camY, _curPosition.z);
                    break;
                case AxisChose.OnlyAxis_X:
                    _mCamera.transform.localPosition = new Vector3(_camX, _curPosition.y, _curPosition.z);
                    break;
                case AxisChose.OnlyAxis_Y:
                    _mCamera.transform.localPosition = new Vector3(_curPosition.x, _camY, _curPosition.z);
                    break;
            }
        }
        
        //超大镜头控制
        if (_mCamera.transform.position.x - (_mSizeViewToWorld.x / 2) < _tLPos.x)
        {
            // Each of the four checks keeps half the visible width or height inside the bound
            // rectangle. For example, a view 8 wide with the left bound at -3.75 keeps x at 0.25
            // or more.
            _mCamera.transform.position = new Vector3(_tLPos.x + (_mSizeViewToWorld.x / 2), _mCamera.transform.position.y, _mCamera.transform.position.z);
        }

        if (_mCamera.transform.position.x + (_mSizeViewToWorld.x / 2) > _bRPos.x) 
        {
            _mCamera.transform.position = new Vector3(_bRPos.x - (_mSizeViewToWorld.x / 2), _mCamera.transform.position.y, _mCamera.transform.position.z);
        }

        if (_mCamera.transform.position.y - (_mSizeViewToWorld.y / 2) < _bRPos.y) 
        {
            _mCamera.transform.position = new Vector3(_mCamera.transform.position.x, _bRPos.y + (_mSizeViewToWorld.y / 2), _mCamera.transform.position.z);
        }

        if (_mCamera.transform.position.y + (_mSizeViewToWorld.y / 2) > _tLPos.y) 
        {
            _mCamera.transform.position = new Vector3(_mCamera.transform.position.x, _tLPos.y - (_mSizeViewToWorld.y / 2), _mCamera.transform.position.z);
        }

        // This runs after clamping, so the return target is computed from the clamped position.
        SetThePosInTheOrigin();
    }

    /// <summary>
    /// 设置镜头位置在零点
    /// </summary>
    public void SetThePosInTheOrigin() {
        // Within OriginY of the bottom limit, the target is set OriginY above it with speed 4, so
        // the camera eases back. For example, bottom -5 and view height 10 give a resting y of
        // 0.3.
        if (_mCamera.transform.position.y < _bRPos.y + _mSizeViewToWorld.y / 2 + OriginY) 
        {
            Vector3 mPos = new Vector3(_mCamera.transform.position.x, _bRPos.y + _mSizeViewToWorld.y / 2 + OriginY, _mCamera.transform.position.z);
            ComeBackTheOriginPos(mPos, 4f);
        }

        if (_mCamera.transform.position.y > _tLPos.y - _mSizeViewToWorld.y / 2 - OriginY) 
        {
            // The top check triggers within OriginY of the limit but rests only 0.03 inside it.
            Vector3 mPos = new Vector3(_mCamera.transform.position.x, _tLPos.y - _mSizeViewToWorld.y / 2 - 0.03f, _mCamera.transform.position.z);
            ComeBackTheOriginPos(mPos, 4f);
        }
    }
    /// <summary>
    /// 镜头跟随自己选中的目标
    /// </summary>
    public void FollowMyTarget() 
    {
        // Retargets only when the target is below the highest reachable centre and more than
        // OriginY above the lowest. Otherwise the current target is kept. Start calls this once,
        // 0.2 seconds after it runs.
        if (TargetFollow.position.y < _tLPos.y - _mSizeViewToWorld.y / 2)
        {
            if (TargetFollow.position.y < _bRPos.y + _mSizeViewToWorld.y / 2 + OriginY)
            {
                return;
            }
            _tempTouchPos = TargetFollow.position;
        }
    }

    /// <summary>
    /// 重载方法，只修改移动速度
    /// </summary>
    /// <param name="mSp">新速度</param>
    public void FollowMyTarget(float mSp)
    {
        // Sets the target and speed without any range check. The clamp in OffsetTheCameraPos still
        // limits where the camera ends up.
        _tempTouchPos = TargetFollow.position;
        CrashSpeed = mSp;
    }

    /// <summary>
    /// 镜头跟随位置改变
    /// </summary>
    /// <param name="mTrans">新位置</param>
    /// <param name="mSp">镜头移动速度</param>
    public void FollowMyTarget(Transform mTrans, float mSp)
    {
        // Only targets below the top limit are accepted, and the speed changes only together with
        // them.
        if (mTrans.position.y < _tLPos.y - _mSizeViewToWorld.y / 2)
        {
            _tempTouchPos = mTrans.position;
            CrashSpeed = mSp;
        }
    }

    /// <summary>
    /// Retargets and sets the speed, then runs action after time seconds. As an iterator it does
    /// nothing until it is started as a coroutine.
    /// </summary>
    public IEnumerator FollowMyTarget(Transform mTrans, float mSp, float time, UnityAction action)
    {
        _tempTouchPos = mTrans.position;
        CrashSpeed = mSp;
        yield return new WaitForSeconds(time);
        if (action != null)
        {
            action();
        }
    }

    /// <summary>
    /// 摄像机复位
    /// </summary>
    /// <param name="pos">新位置</param>
    /// <param name="speed">位置速度</param>
    public void ComeBackTheOriginPos(Vector3 pos, float speed) 
    {
        // The speed stays in effect until a swipe or another retarget call replaces it.
        _tempTouchPos = pos;    
        CrashSpeed = speed;
    }
    #endregion
    #region 聚焦摄像机
    /// <summary>
    /// 聚焦对准我的战斗目标
    /// </summary>
    /// <param name="speed">聚焦时候的速度</param>
    public void FocusToMyTarget(float speed) 
    {
        // Starts a zoom-in that FocusTheView advances every Update.
        _isFocus = true;  
        _focusSpeed = speed;
    }

    private void FocusTheView() 
    {
        if (!_isFocus)
        {
            return;
        }
        // Passes the size, MinCameraSize and deltaTime * _focusSpeed to iTweenLerp.linear each
        // frame, and stops once within 0.5 of the minimum. _mViewSize is not updated here.
        _mCamera.orthographicSize = iTweenLerp.linear(_mCamera.orthographicSize, MinCameraSize, Time.deltaTime * _focusSpeed);
        if (_mCamera.orthographicSize - MinCameraSize <= 0.5f)
        {
            _isFocus = false;
        }
    }
    #endregion
    #region 重新设置相机
    /// <summary>
    /// 设置摄像机大小
    /// </summary>
    /// <param name="size">设置大小</param>
    /// <param name="speed">设置速度</param>
    public void ResetTheCameraSize(float size, float speed) 
    {
        // A zero size is ignored. Any other value starts the tween that ResetTheCameraSizeNow
        // runs.
        if (Math.Abs(size) > 0) 
        {
            _focusSpeed = speed;
            _mSize = size;
            _isReset = true;
        }
    }

    private void ResetTheCameraSizeNow() 
    {
        if (!_isReset)
        {
            return;
        }

        _mCamera.orthographicSize = iTweenLerp.linear(_mCamera.orthographicSize, _mSize, Time.deltaTime * _focusSpeed);
        // The tween ends within 1 unit of _mSize, so the final size can differ from it by up to 1.
        if (Mathf.Abs(_mCamera.orthographicSize - _mSize) <= 1f)
        {
            _isReset = false;
        }
    }
    #endregion


    /// <summary>
    /// 两个坐标点判断是放大还是缩小
    /// </summary>
    /// <param name="oP1">原始点1</param>
    /// <param name="oP2">原始点2</param>
    /// <param name="nP1">最终点1</param>
    /// <param name="nP2">最终点1</param>
    /// <returns></returns>
    private bool IsEnlarge(Vector2 oP1, Vector2 oP2, Vector2 nP1, Vector2 nP2)
    {
        // Any zero coordinate counts as having no previous sample, and the result is false.
        if (Math.Abs(oP1.x) <= 0 || Math.Abs(oP1.y) <= 0 || Math.Abs(oP2.x) <= 0 || Math.Abs(oP2.y) <= 0)
        {
            return false;
        }

        _pos1 = Mathf.Sqrt((oP1.x - oP2.x) * (oP1.x - oP2.x) + (oP1.y - oP2.y) * (oP1.y - oP2.y));
        _pos2 = Mathf.Sqrt((nP1.x - nP2.x) * (nP1.x - nP2.x) + (nP1.y - nP2.y) * (nP1.y - nP2.y));

        // Returns true only when the spacing grew by more than 2 pixels. For example, 100 to 103
        // gives true, while 100 to 101 or 100 to 90 gives false.
        if (_pos2 - _pos1 > 2f)
        {
            return true;
        }

        if (_pos1 - _pos2 > 2f)
        {
            return false;
        }
        return false;
    }

    private float _pos1;
    private float _pos2;
}
