/*
 * Acts as a level button on an activity map. Init gets its level from the map index and the
 * object's name and registers it in a shared dictionary. The button is shown only if the level
 * exists in the level table, and it makes sure a LevelInformationForActive child exists. While
 * enabled, it listens to global EasyTouch events: drags are forwarded to the camera, and taps on
 * this object play a press-and-release scale tween. After the tween, EndDo plays a sound; for open
 * levels it then waits briefly and fires LevelManager's tap event with the level. The _isOnlyA
 * flag stops a second delayed coroutine from starting while one is still waiting.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using JetBrains.Annotations;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;

public class SelfLvlInfoForActive : SelfLvlInfo {
    [HideInInspector]
    public LevelInformationForActive LevelInfoForActive;

    /// <summary>
    /// True while ReSetTheeffect is waiting; EndDo returns early while it is set.
    /// </summary>
    private bool _isOnlyA;

    private void Awake() {
    }

    public void Init(int mapIndex) {
        Level = ActiveLevelTools.ActiveLevelNow(mapIndex, name);
        // The first registration for a level wins; a later Init with the same level does not
        // replace it.
        if (!CommonTools.LevelPlaceDictionary.ContainsKey(Level)) {
            CommonTools.LevelPlaceDictionary.Add(Level, this);
        }

        // The button is hidden when no row in LvlInfo has x equal to Level.
        gameObject.SetActive(CSVDataInfo.LvlInfo.Any(item => item.x == Level));
        // Picking uses a circle collider: the box collider is disabled and a circle collider is
        // added only once.
        gameObject.GetComponent<BoxCollider2D>().enabled = false;
        if (gameObject.GetComponent<CircleCollider2D>() == null) {
            gameObject.AddComponent<CircleCollider2D>();
        }

        LevelInfoForActive = transform.GetComponentInChildren<LevelInformationForActive>();
        if (LevelInfoForActive == null) {
            // Existing children are hidden before the resource prefab is created, so only the new
            // info object shows.
            for (int i = 0; i < transform.childCount; i++) {
                transform.GetChild(i).gameObject.SetActive(false);
            }

            LevelInfoForActive = ResourceManager.CreateAndSetTheUi<LevelInformationForActive>(transform, "LevelButtonObjsForActive");
            LevelInfoForActive.Init(Level, this);
        } else {
            LevelInfoForActive.Init(Level, this);
        }
    }

    private void OnEnable() {
        // Handlers are added on enable and removed on both disable and destroy; removing a handler
        // that is no longer subscribed has no effect on a C# event.
        EasyTouch.On_SimpleTap += On_SimpleTap;
        EasyTouch.On_TouchStart += On_TouchStart;

        EasyTouch.On_LongTapEnd += On_LongTapEnd;
        EasyTouch.On_DragEnd += On_DragEnd;
        EasyTouch.On_TouchUp += On_TouchUp;

        EasyTouch.On_DragStart += On_DragStart;
        EasyTouch.On_Drag += On_Drag;
    }

    private void OnDisable() {
        UnsubscribeEvent();
    }

    private void OnDestroy() {
        UnsubscribeEvent();
    }

    private void UnsubscribeEvent() {
        EasyTouch.On_SimpleTap -= On_SimpleTap;
        EasyTouch.On_TouchStart -= On_TouchStart;

        EasyTouch.On_LongTapEnd -= On_LongTapEnd;
        EasyTouch.On_DragEnd -= On_DragEnd;
        EasyTouch.On_TouchUp -= On_TouchUp;

        EasyTouch.On_DragStart -= On_DragStart;
        EasyTouch.On_Drag -= On_Drag;
    }

    /// <summary>
    /// Drag events are not filtered by pickObject, so every enabled button passes each drag to the
    /// camera.
    /// </summary>
    private void On_DragStart(Gesture gesture) {
        CameraManager.Instance.On_SwipeStart(gesture);
    }

    private void On_Drag(Gesture gesture) {
        CameraManager.Instance.On_Swipe(gesture);
    }

    private void On_SimpleTap(Gesture gesture) {
        // Only taps whose picked object is this button are handled.
        if (gesture.pickObject == gameObject) {
            if (LevelManager.Instance.CanNotPlayGameNow) {
                return;
            }

            // The previously selected button goes back to its resting scale before this one
            // becomes current.
            if (LevelManager.CurLastSelfLvlInfo != null) {
                LevelManager.CurLastSelfLvlInfo.ResetTheLevelButtonScale();
            }

            LevelManager.CurLastSelfLvlInfo = this;
            // Input and canvas raycasts stay blocked during the tween; they come back in EndDo for
            // locked levels or in ReSetTheeffect for open ones.
            CommonTools.CanNotPlayNow();
            CommonTools.SetTheCanvasRaycastEnable(false);
            // The press scale is the resting scale minus (-0.1, 0.2, 0); for example, (1,1,1)
            // becomes (1.1,0.8,1).
            Vector3 changeVec = (LevelInfoForActive.levelOpenNow ? CommonTools.NormalLevelButtonVector3 : CommonTools.LockLevelButtonVector3) - new Vector3(-0.1f, 0.2f, 0);
            DoTweenAnimationCtrl.ChangeScale(transform, changeVec, 0.2f, () => {
                if (LevelInfoForActive.levelOpenNow) {
                    CommonTools.PlayTheParticl(transform, "eff-guanka-baoquan");
                }

                // A second 0.2 s tween returns the button to rest, then EndDo receives a callback
                // that raises OnTapEvent.
                DoTweenAnimationCtrl.ChangeScale(transform, LevelInfoForActive.levelOpenNow ? CommonTools.NormalLevelButtonVector3 : CommonTools.LockLevelButtonVector3, 0.2f, () => {
                    EndDo(() => {
                        if (LevelManager.Instance != null) {
                            LevelManager.Instance.OnTapEvent.Invoke(Level);
                        }
                    });
                });
            });
        }
    }

    /// <summary>
    /// Touch start applies the same press scale without blocking input; On_TouchUp resets the scale
    /// on any touch-up, on any object.
    /// </summary>
    private void On_TouchStart(Gesture gesture) {
        if (gesture.pickObject == gameObject) {
            if (LevelManager.Instance.CanNotPlayGameNow) {
                return;
            }

            Vector3 changeVec = (LevelInfoForActive.levelOpenNow ? CommonTools.NormalLevelButtonVector3 : CommonTools.LockLevelButtonVector3) - new Vector3(-0.1f, 0.2f, 0);
            DoTweenAnimationCtrl.ChangeScale(transform, changeVec, 0.2f);
        }
    }

    private void On_LongTapEnd(Gesture gesture) {
    }

    private void On_DragEnd(Gesture gesture) {
    }

    private void On_TouchUp(Gesture gesture) {
        ResetTheLevelButtonScale();
    }

    private void EndDo(UnityAction action = null) {
        if (LevelManager.Instance.CanNotPlayGameNow) {
            return;
        }

        // With OpenAllLevel the callback runs right away, before the locked check, so locked
        // levels also raise it.
        if (LevelManager.Instance.OpenAllLevel && action != null) {
            action();
        }

        // The sound is chosen by whether the level is open and plays at volume 0.7.
        SoundControl.Instance.PlaySound(LevelInfoForActive.levelOpenNow ? "SM01_036_SE" : "SM01_037_SE", 0.7f);

        // Locked levels restore input and raycasts here and stop.
        if (!LevelInfoForActive.levelOpenNow) {
            CommonTools.CanPlayNow();
            CommonTools.SetTheCanvasRaycastEnable();
            return;
        }

        if (_isOnlyA) {
            return;
        }

        _isOnlyA = true;
        StartCoroutine(ReSetTheeffect(0.2f, action));
    }

    /// <summary>
    /// After the delay, raycasts are restored and the flag is cleared; a given action runs in place
    /// of the scale reset.
    /// </summary>
    private IEnumerator ReSetTheeffect(float time, [CanBeNull] UnityAction action) {
        yield return new WaitForSeconds(time);
        CommonTools.SetTheCanvasRaycastEnable();
        _isOnlyA = false;
        if (action != null) {
            action();
        } else {
            ResetTheLevelButtonScale();
        }
    }

    /// <summary>
    /// Does nothing before Init has set LevelInfoForActive, and tweens only when the scale differs
    /// from the resting scale.
    /// </summary>
    public void ResetTheLevelButtonScale() {
        if (LevelInfoForActive == null) {
            return;
        }

        Vector3 scaleVec = LevelInfoForActive.levelOpenNow ? CommonTools.NormalLevelButtonVector3 : CommonTools.LockLevelButtonVector3;
        if (transform.localScale != scaleVec) {
            DoTweenAnimationCtrl.ChangeScale(transform, scaleVec, 0.2f);
        }
    }
}
