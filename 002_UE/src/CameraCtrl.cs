/*
 * Pans and zooms an orthographic map camera within the rectangle spanned by the TopLeft and
 * BottomRight markers. Mouse drags on PC, or single touches on mobile, turn the press-to-current
 * offset into a target, _tempTouchPos. OffsetTheCameraPos then eases the camera toward that target
 * each Update, clamps the view edges to the cached bounds, and pulls the target back inside an
 * OriginY margin near the top and bottom. Other scripts can steer it through FollowMyTarget and
 * ComeBackTheOriginPos, which replace the target and CrashSpeed. FocusToMyTarget and
 * ResetTheCameraSize start orthographic-size tweens that run every frame until they end. Pinch and
 * wheel zoom work on _mViewSize and clamp it to MinCameraSize..MaxCameraSize.
 */
using System;
using JetBrains.Annotations;
using UnityEngine;

public class CameraCtrl : MonoBehaviour
{
	public Transform BottomRight;
	public Transform TopLeft;
	/// <summary>
	/// Margin in world units kept between the view edge and the top or bottom bound by
	/// SetThePosInTheOrigin.
	/// </summary>
	private const float OriginY = 0.457f;
	public static CameraCtrl Instance;
	private float _camX;
	private float _camY;
	public float ClippingPlanesFar = 500f;
	public float CrashSpeed = 2f;
	private Camera _mCamera;
	private float _crashDistance;
	private Vector3 _curPosition;
	private Vector3 _curTouchPos;
	private Vector3 _endTouchPos;
	private float _endTime;
	private float _beginTime;
	private float _mViewSize;
	private float _mSwSet;
	private float _moveSpeed;
	private float _myOriginSpeed;
	private Vector3 _mPosition;
	private Vector3 _offset;
	private Vector2 _lastFingerPos1;
	private Vector2 _lastFingerPos2;
	private Vector3 _lastTouchPos;
	private Vector3 _tempTouchPos;
	public float MaxCameraSize;
	public float MinCameraSize;
	public float ScrollSpeed = 8f;
	public Transform TargetFollow;
	private Vector3 _mSizeViewToWorld;
	private float _screenToView;
	public AxisChose MyAxis = AxisChose.OnlyAxis_Y;
	private bool _isMobile;
	private bool _isFocus;
	private bool _isMouseMove;
	private float _focusSpeed;
	private bool _cancelMove;
	private bool _isReset;
	private float _mSize;
	private float _times;
	private Vector3 _bRPos;
	private Vector3 _tLPos;
	private float _pos1;
	private float _pos2;

	[UsedImplicitly]
	private void Awake()
	{
		// Only the first instance becomes the static Instance; later ones still run but are not
		// reachable through it.
		if (Instance == null)
			Instance = this;


		// Marker positions are set here in Awake so that Start caches their world positions from
		// these values.
		SetTheSideOfMyCamera();

		if (Application.platform == RuntimePlatform.IPhonePlayer ||
			Application.platform == RuntimePlatform.Android)
		{
			_isMobile = true;
		}
		else
		{
			_isMobile = false;
		}
	}

	[UsedImplicitly]
	private void Start()
	{
		// Zero values from the Inspector are replaced with working defaults.
		if (Math.Abs(ClippingPlanesFar) <= 0)
			ClippingPlanesFar = 500;

		if (Math.Abs(ScrollSpeed) <= 0)
			ScrollSpeed = 10;

		if (Math.Abs(CrashSpeed) <= 0)
			CrashSpeed = 2;

		_mCamera = GetComponent<Camera>();
		_mPosition = _mCamera.transform.localPosition;

		_curPosition = _mPosition;
		_camX = _curPosition.x;
		_camY = _curPosition.y;
		_tempTouchPos = _mPosition;

		_myOriginSpeed = CrashSpeed;
		_mCamera.farClipPlane = ClippingPlanesFar;
		// A near plane equal to minus the far plane lets the orthographic camera draw objects both
		// in front of and behind it.
		_mCamera.nearClipPlane = -_mCamera.farClipPlane;
		// Bounds are cached once; moving the markers later does not change the clamp.
		_bRPos = BottomRight.position;
		_tLPos = TopLeft.position;

		GetSizeState();
	}

	private void SetTheSideOfMyCamera()
	{
		BottomRight.localPosition = new Vector3(3.75f, -5, 0);
		TopLeft.localPosition = new Vector3(-3.75f, 86.6f, 0);
	}

	private void GetSizeState()
	{
		// Computed once in Start: _mSizeViewToWorld is the view's world width and height, _mSwSet
		// is world units per screen pixel, and _screenToView is the viewport distance of one
		// diagonal pixel. Later size changes do not refresh them.
		_mSizeViewToWorld = _mCamera.ViewportToWorldPoint(new Vector3(1, 1, 0)) - _mCamera.ViewportToWorldPoint(new Vector3(0, 0, 0));
		_mSwSet = Vector3.Distance(_mCamera.ScreenToWorldPoint(new Vector3(0, 0, 0)), _mCamera.ScreenToWorldPoint(new Vector3(1, 0, 0)));
		_screenToView = Vector3.Distance(_mCamera.ScreenToViewportPoint(new Vector3(1, 1, 0)), _mCamera.ScreenToViewportPoint(new Vector3(0, 0, 0)));
	}

	[UsedImplicitly]
	private void Update()
	{
		if (CommonTools.CanMoveTheCameraForMapScene())
		{
			CameraActionCtrl();
		}

		FocusTheView();
		ResetTheCameraSizeNow();
	}

	private void CameraActionCtrl()
	{
		if (_isMobile)
		{
			MoveInMobile();
		}
		else
		{
			MoveOnPc();
		}
		OffsetTheCameraPos();
	}

	private void MoveOnPc()
	{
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

	[UsedImplicitly]
	private void SetTheSizeOfCamera(float mouseScrollWheelValue)
	{
		if (Math.Abs(mouseScrollWheelValue) > 0)
		{
			if (_mViewSize >= MinCameraSize && _mViewSize <= MaxCameraSize)
			{
				// Wheel up shrinks the size (zooms in). For example, a wheel value of 0.1
				// subtracts 5.
				_mViewSize -= mouseScrollWheelValue * 50;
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

		_mViewSize = Mathf.Clamp(_mViewSize, MinCameraSize, MaxCameraSize);
		_mCamera.orthographicSize = _mViewSize;
	}

	private void SetTheMouseUpAction(Vector3 touchVector3)
	{
		_endTime = Time.realtimeSinceStartup;

		_curTouchPos = touchVector3;

		// Pointer speed in pixels per second over the whole press.
		_crashDistance = Vector3.Distance(_curTouchPos, _lastTouchPos) / (_endTime - _beginTime);

		// Unless the release is faster than 1500 px/s within 0.2 s, the target is recomputed from
		// the release point and the speed is restored.
		if (_crashDistance > 1500 && _endTime - _beginTime <= 0.2f)
		{
		}
		else
		{
			_endTouchPos = (_curTouchPos - _lastTouchPos) * _mSwSet + _offset;
			CrashSpeed = _myOriginSpeed;
		}
		_tempTouchPos = -_endTouchPos;
	}

	private void SetTheMouseSwipe(Vector3 touchVector3)
	{
		CrashSpeed = _myOriginSpeed;

		_curTouchPos = touchVector3;
		// _offset is minus the camera position at press, so the target becomes press position
		// minus drag × _mSwSet. For example, a 100 px drag right with _mSwSet 0.01 moves the
		// target 1 unit left, so the map follows the finger.
		_endTouchPos = (_curTouchPos - _lastTouchPos) * _mSwSet + _offset;

		_tempTouchPos = -_endTouchPos;
	}

	private void SetMouseDownAction(Vector3 touchVector3)
	{
		_beginTime = Time.realtimeSinceStartup;
		_lastTouchPos = touchVector3;
		_offset = -_mCamera.transform.localPosition;
	}

	private void MoveInMobile()
	{
		// No touches re-arms single-finger panning, which pinch handling disables.
		if (Input.touchCount < 1)
		{
			_cancelMove = true;
		}

		if (Input.touchCount == 1 && _cancelMove)
		{
			_times += Time.deltaTime;

			// After 0.06 s of a single touch, _isMouseMove is cleared so OffsetTheCameraPos
			// resumes easing.
			if (_times > 0.06f)
			{
				_isMouseMove = false;
			}

			// Zeroed finger positions mark the next pinch as having no previous sample.
			_lastFingerPos1 = Vector2.zero;
			_lastFingerPos2 = Vector2.zero;
			if (Input.GetTouch(0).phase == TouchPhase.Began)
			{
				SetMouseDownAction(Input.GetTouch(0).position);
			}
			else if (Input.GetTouch(0).phase == TouchPhase.Moved)
			{
				SetTheMouseSwipe(Input.GetTouch(0).position);
			}
			else if (Input.GetTouch(0).phase == TouchPhase.Ended)
			{
				SetTheMouseUpAction(Input.GetTouch(0).position);
			}
		}
	}

	[UsedImplicitly]
	private void SetTheTwoFingersTOuch()
	{
		_cancelMove = false;

		if (Input.GetTouch(0).phase == TouchPhase.Began && Input.GetTouch(1).phase == TouchPhase.Began)
		{
			_isMouseMove = true;
			_lastFingerPos1 = Vector2.zero;
			_lastFingerPos2 = Vector2.zero;
		}

		else if (Input.GetTouch(0).phase == TouchPhase.Moved || Input.GetTouch(1).phase == TouchPhase.Moved)
		{
			_endTime = Time.realtimeSinceStartup;
			var newFingerPos1 = Input.GetTouch(0).position;
			var newFingerPos2 = Input.GetTouch(1).position;

			// Change in finger spacing in pixels, scaled to viewport units and ScrollSpeed. For
			// example, a 20 px change with _screenToView 0.001 and ScrollSpeed 8 gives 0.16.
			var pos1 = Mathf.Abs(Vector2.Distance(_lastFingerPos1, _lastFingerPos2) - Vector2.Distance(newFingerPos1, newFingerPos2));
			_moveSpeed = pos1 * _screenToView * ScrollSpeed;

			// The first Moved frame after zeroing only records positions, so no size jump occurs.
			if (_lastFingerPos1.x != 0 && _lastFingerPos1.y != 0 && _lastFingerPos2.x != 0 && _lastFingerPos2.y != 0)
			{
				// Spreading the fingers zooms in toward MinCameraSize. A spacing change of 2 px or
				// less counts as not enlarging and takes the zoom-out branch.
				if (IsEnlarge(_lastFingerPos1, _lastFingerPos2, newFingerPos1, newFingerPos2))
				{
					if (_mViewSize - _moveSpeed > MinCameraSize)
					{
						_mViewSize = Mathf.Lerp(_mViewSize, MinCameraSize, Time.deltaTime * _moveSpeed);
					}
					else
					{
						_mViewSize = MinCameraSize;
					}
				}
				else
				{
					if (_mViewSize + _moveSpeed < MaxCameraSize)
					{
						_mViewSize = Mathf.Lerp(_mViewSize, MaxCameraSize, Time.deltaTime * _moveSpeed);
					}
					else
					{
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

	public void OffsetTheCameraPos()
	{
		_curPosition = _mCamera.transform.position;
		if (!_isMouseMove)
		{
			// Ease factor is deltaTime × CrashSpeed × aspect × 2. For example, 0.02 × 2 × 0.5625 ×
			// 2 gives 0.045 per frame.
			_camX = Mathf.Lerp(_curPosition.x, _tempTouchPos.x, Time.deltaTime * CrashSpeed * _mSizeViewToWorld.x / _mSizeViewToWorld.y * 2);
			_camY = Mathf.Lerp(_curPosition.y, _tempTouchPos.y, Time.deltaTime * CrashSpeed * _mSizeViewToWorld.x / _mSizeViewToWorld.y * 2);

			// Only the axes allowed by MyAxis move; the default moves Y only.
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

		// These four checks shift the camera so that half the view size stays inside the X range
		// from TopLeft to BottomRight and the Y range from BottomRight to TopLeft.
		if (_mCamera.transform.position.x - _mSizeViewToWorld.x / 2 < _tLPos.x)
		{
			_mCamera.transform.position = new Vector3(_tLPos.x + _mSizeViewToWorld.x / 2, _mCamera.transform.position.y, _mCamera.transform.position.z);
		}

		if (_mCamera.transform.position.x + _mSizeViewToWorld.x / 2 > _bRPos.x)
		{
			_mCamera.transform.position = new Vector3(_bRPos.x - _mSizeViewToWorld.x / 2, _mCamera.transform.position.y, _mCamera.transform.position.z);
		}

		if (_mCamera.transform.position.y - _mSizeViewToWorld.y / 2 < _bRPos.y)
		{
			_mCamera.transform.position = new Vector3(_mCamera.transform.position.x, _bRPos.y + _mSizeViewToWorld.y / 2, _mCamera.transform.position.z);
		}

		if (_mCamera.transform.position.y + _mSizeViewToWorld.y / 2 > _tLPos.y)
		{
			_mCamera.transform.position = new Vector3(_mCamera.transform.position.x, _tLPos.y - _mSizeViewToWorld.y / 2, _mCamera.transform.position.z);
		}

		SetThePosInTheOrigin();
	}

	public void SetThePosInTheOrigin()
	{
		// Within OriginY of a vertical bound, the target is moved that far inside at speed 4. The
		// next swipe frame restores the original speed.
		if (_mCamera.transform.position.y < _bRPos.y + _mSizeViewToWorld.y / 2 + OriginY)
		{
			var mPos = new Vector3(_mCamera.transform.position.x, _bRPos.y + _mSizeViewToWorld.y / 2 + OriginY, _mCamera.transform.position.z);

			ComeBackTheOriginPos(mPos, 4);
		}

		if (_mCamera.transform.position.y > _tLPos.y - _mSizeViewToWorld.y / 2 - OriginY)
		{
			var mPos = new Vector3(_mCamera.transform.position.x, _tLPos.y - _mSizeViewToWorld.y / 2 - OriginY, _mCamera.transform.position.z);

			ComeBackTheOriginPos(mPos, 4);
		}
	}

	public void FollowMyTarget()
	{
		// Keeps the current CrashSpeed and needs TargetFollow to be assigned.
		_tempTouchPos = TargetFollow.position;
	}

	public void FollowMyTarget(float mSp)
	{
		_tempTouchPos = TargetFollow.position;
		CrashSpeed = mSp;
	}

	public void FollowMyTarget(Transform mTrans, float mSp)
	{
		_tempTouchPos = mTrans.position;
		CrashSpeed = mSp;
	}

	public void ComeBackTheOriginPos(Vector3 pos, float speed)
	{
		_tempTouchPos = pos;
		CrashSpeed = speed;
	}

	public void FocusToMyTarget(float speed)
	{
		_isFocus = true;
		_focusSpeed = speed;
	}

	private void FocusTheView()
	{
		if (!_isFocus)
			return;
		// Tweens toward MinCameraSize and stops within 0.5. It does not update _mViewSize, so a
		// later pinch or wheel starts from the old value.
		_mCamera.orthographicSize = iTweenLerp.linear(_mCamera.orthographicSize, MinCameraSize, Time.deltaTime * _focusSpeed);
		if (_mCamera.orthographicSize - MinCameraSize <= 0.5f)
		{
			_isFocus = false;
		}
	}

	public void ResetTheCameraSize(float size, float speed)
	{
		// A zero size is ignored. The speed is shared with FocusTheView, and both tweens can run
		// in the same frame.
		if (Math.Abs(size) <= 0) return;
		_focusSpeed = speed;
		_mSize = size;
		_isReset = true;
	}

	private void ResetTheCameraSizeNow()
	{
		if (!_isReset)
			return;
		_mCamera.orthographicSize = iTweenLerp.linear(_mCamera.orthographicSize, _mSize, Time.deltaTime * _focusSpeed);
		// The tween stops once it is within 1 unit of the requested size.
		if (Mathf.Abs(_mCamera.orthographicSize - _mSize) <= 1)
		{
			_isReset = false;
		}
	}

	private bool IsEnlarge(Vector2 oP1, Vector2 oP2, Vector2 nP1, Vector2 nP2)
	{
		// A zero coordinate is treated as "no previous sample".
		if (Math.Abs(oP1.x) <= 0 || Math.Abs(oP1.y) <= 0 ||
			Math.Abs(oP2.x) <= 0 || Math.Abs(oP2.y) <= 0)
		{
			return false;
		}

		_pos1 = Mathf.Sqrt((oP1.x - oP2.x) * (oP1.x - oP2.x) + (oP1.y - oP2.y) * (oP1.y - oP2.y));
		_pos2 = Mathf.Sqrt((nP1.x - nP2.x) * (nP1.x - nP2.x) + (nP1.y - nP2.y) * (nP1.y - nP2.y));

		if (_pos2 - _pos1 > 2)
		{
			return true;
		}

		if (_pos1 - _pos2 > 2)
		{
			return false;
		}

		return false;
	}
}
