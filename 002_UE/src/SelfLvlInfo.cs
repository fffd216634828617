/*
 * Turns a level-select map node into a tappable button. InitFirstStep reads the level id from the
 * GameObject name, hides nodes beyond level "120", registers the node in
 * CommonTools.LevelPlaceDictionary and adds a collider. InitLVL then creates or reuses the child
 * LevelInfoManager. While enabled, the node listens to EasyTouch: drags go to CameraManager, touch
 * start squashes the button, touch up restores its scale, and a tap plays a two-stage scale tween
 * before EndDo. EndDo plays a sound and, for an open level, invokes LevelManager.OnTapEvent with
 * the level after 0.2 s.
 */
using DG.Tweening;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UI = UnityEngine.UI;

public class SelfLvlInfo : UnityEngine.MonoBehaviour
{


    /// <summary>
    /// 选择固定的关卡
    /// </summary>
    public static UE.UnityEvent<string> OnTapEvent = new UE.UnityEvent<string>();

    [UnityEngine.HideInInspector] public LevelInfoManager LevelInfo;
    [UnityEngine.HideInInspector] public string Level = "1";

    #region ***关卡生成见步骤
    /// <summary>
    /// 第一步
    /// </summary>
    public void InitFirstStep()
    {
        string[] levels = name.Split('_');
        // Split always returns at least one element, so this takes the part after the last
        // underscore, or the whole name if there is none.
        Level = levels[levels.Length > 0 ? levels.Length - 1 : 0];
        if (Level.Contains("10000"))//特殊处理
        {
            // The first five characters are dropped and the last character is split off. For
            // example, "1000012" becomes "12" and then "1_2".
            string str = Level.Remove(0, 5);
            int len = str.Length;
            string str1 = str.Remove(len - 1, 1);

            Level = str1 + "_" + str[len - 1];
        }

        // Nodes whose level's x value is past that of "120" are deactivated and skip registration.
        bool isWithinMainLevels = CommonTools.GetTheLevel(Level).x <= CommonTools.GetTheLevel("120").x;
        gameObject.SetActive(isWithinMainLevels);

        if (!isWithinMainLevels) return;

        if (!CommonTools.LevelPlaceDictionary.ContainsKey(Level))
        {
            // Only the first node for a level id is registered; later duplicates are ignored.
            CommonTools.LevelPlaceDictionary.Add(Level, this);
        }
        gameObject.AddComponent<UnityEngine.CircleCollider2D>();
    }


    /// <summary>
    /// 第二步
    /// </summary>
    public void InitLVL()
    {
        LevelInfo = transform.GetComponentInChildren<LevelInfoManager>();
        // On the first pass the node's existing children are hidden and replaced by a
        // LevelButtonObjs instance.
        if (LevelInfo == null)//第一次进入
        {
            for (int i = 0; i < transform.childCount; i++)
            {
                transform.GetChild(i).gameObject.SetActive(false);
            }
            LevelInfo = ResourceManager.CreateAndSetTheUi<LevelInfoManager>(transform, "LevelButtonObjs");
            LevelInfo.Init(Level, this);
        }
        else
        {
            LevelInfo.Init(Level, this);
        }
    }
    #endregion

    #region **** 单击相关


    private void OnEnable()
    {
        // EasyTouch events are static, so every node receives every gesture; the handlers filter
        // by pickObject.
        EasyTouch.On_SimpleTap += On_SimpleTap;
        EasyTouch.On_TouchStart += On_TouchStart;
        EasyTouch.On_LongTapEnd += On_LongTapEnd;
        EasyTouch.On_DragEnd += On_DragEnd;
        EasyTouch.On_TouchUp += On_TouchUp;
        EasyTouch.On_DragStart += On_DragStart;
        EasyTouch.On_Drag += On_Drag;
    }
    private void OnDisable()
    {
        // Removing handlers that are not subscribed is harmless in C#, so running this from both
        // OnDisable and OnDestroy is fine.
        UnsubscribeEvent();
    }
    private void OnDestroy()
    {
        UnsubscribeEvent();
    }
    private void UnsubscribeEvent()
    {
        EasyTouch.On_SimpleTap -= On_SimpleTap;
        EasyTouch.On_TouchStart -= On_TouchStart;
        EasyTouch.On_LongTapEnd -= On_LongTapEnd;
        EasyTouch.On_DragEnd -= On_DragEnd;
        EasyTouch.On_TouchUp -= On_TouchUp;
        EasyTouch.On_DragStart -= On_DragStart;
        EasyTouch.On_Drag -= On_Drag;
    }

    private void On_DragStart(Gesture gesture)
    {
        CameraManager.Instance.On_SwipeStart(gesture);
    }

    private void On_Drag(Gesture gesture)
    {
        CameraManager.Instance.On_Swipe(gesture);
    }

    private void On_SimpleTap(Gesture gesture)
    {
        if (gesture.pickObject == gameObject)
        {
            if (LevelManager.Instance.CanNotPlayGameNow)
            {
                return;
            }

            if (LevelManager.CurLastSelfLvlInfo != null)
            {
                // Only one node is kept as the current selection; the previous one is scaled back
                // first.
                LevelManager.CurLastSelfLvlInfo.ResetTheLevelButtonScale();
            }
            LevelManager.CurLastSelfLvlInfo = this;

            // Input is blocked until EndDo or ReSetTheeffect turns raycasts back on.
            CommonTools.CanNotPlayNow();
            CommonTools.SetTheCanvasRaycastEnable(false);
            // Subtracting (-0.1, 0.2, 0) widens x and shortens y. For example, a base scale of (1,
            // 1, 1) becomes (1.1, 0.8, 1).
            UnityEngine.Vector3 temp = (LevelInfo.levelOpenNow ?
                    CommonTools.NormalLevelButtonVector3 : CommonTools.LockLevelButtonVector3)
                    - new UnityEngine.Vector3(-0.1f, 0.2f, 0);
            DoTweenAnimationCtrl.ChangeScale(transform, temp, 0.2f, () =>
            {
                if (LevelInfo.levelOpenNow) 
                    CommonTools.PlayTheParticl(transform, "eff-guanka-baoquan");
                DoTweenAnimationCtrl.ChangeScale(transform, LevelInfo.levelOpenNow
                ? CommonTools.NormalLevelButtonVector3 : CommonTools.LockLevelButtonVector3, 0.2f, () =>
                {
                    EndDo(() =>
                    {
                        if (LevelManager.Instance != null)
                        {
                            LevelManager.Instance.OnTapEvent.Invoke(Level);
                        }
                    });
                });
            });
        }
    }

    private void On_TouchStart(Gesture gesture)
    {
        if (gesture.pickObject == gameObject)
        {
            if (LevelManager.Instance.CanNotPlayGameNow)
            {
                return;
            }

            UnityEngine.Vector3 temp = (LevelInfo.levelOpenNow ?
                    CommonTools.NormalLevelButtonVector3 : CommonTools.LockLevelButtonVector3)
                    - new UnityEngine.Vector3(-0.1f, 0.2f, 0);
            DoTweenAnimationCtrl.ChangeScale(transform, temp, 0.2f);
        }
    }

    private void On_LongTapEnd(Gesture gesture)
    {

    }

    private void On_DragEnd(Gesture gesture)
    {

    }


    private void On_TouchUp(Gesture gesture)
    {
        // Not filtered by pickObject, so any touch-up resets this node's scale.
        ResetTheLevelButtonScale();
    }

    private bool _isTap;
    private UnityEngine.ParticleSystem _eff1;
    private UnityEngine.ParticleSystem _eff2;


    /// <summary>
    /// 进入游戏的方法
    /// </summary>
    private void EndDo(UnityEngine.Events.UnityAction action = null)
    {
        if (LevelManager.Instance.CanNotPlayGameNow)
        {
            return;
        }

        // With OpenAllLevel set, the action runs at once. For an open level it runs again after
        // the delay.
        if (LevelManager.Instance.OpenAllLevel && action != null)
        {
            action();
        }
        SoundControl.Instance.PlaySound(LevelInfo.levelOpenNow ? "SM01_036_SE" : "SM01_037_SE", 0.7f);
        // A locked level only gives sound feedback; play and raycasts are re-enabled here because
        // no delayed reset follows.
        if (!LevelInfo.levelOpenNow)
        {
            CommonTools.CanPlayNow();
            CommonTools.SetTheCanvasRaycastEnable(true);
            return;
        }

        // Keeps a second tap from starting another delayed reset while one is pending.
        if (_isOnly) return;
        _isOnly = true;

        StartCoroutine(ReSetTheeffect(0.2f, action));
    }

    private bool _isOnly;


    private IEnumerator ReSetTheeffect(float time, UnityEngine.Events.UnityAction action)
    {
        yield return new UnityEngine.WaitForSeconds(time);
        CommonTools.SetTheCanvasRaycastEnable(true);
        _isOnly = false;
        // The action is the level-start callback; without one, the button is just scaled back.
        if (action != null)
        {
            action();
        }
        else
        {
            ResetTheLevelButtonScale();
        }
    }

    /// <summary>
    /// 重置大小
    /// </summary>
    public void ResetTheLevelButtonScale()
    {
        // Returns without changing anything if InitLVL has not run yet.
        if (LevelInfo == null) return;
        UnityEngine.Vector3 temp = LevelInfo.levelOpenNow ?
                    CommonTools.NormalLevelButtonVector3 : CommonTools.LockLevelButtonVector3;
        // The tween runs only when the scale differs, so repeated touch-ups on all nodes do not
        // restart tweens.
        if (transform.localScale != temp)
        {
            DoTweenAnimationCtrl.ChangeScale(transform, temp, 0.2f);
        }
    }

        #endregion  

    }
