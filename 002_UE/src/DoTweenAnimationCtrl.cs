/*
 * Static helpers that start DOTween animations on transforms, UI Text and Image components, and
 * SpriteRenderers, plus one pass-through to iTween. Each method builds a tween and calls
 * SetUpdate(true) so it runs on unscaled time and keeps going while Time.timeScale is zero. It
 * then sets an ease and, where a callback is given, attaches it to OnComplete. Nothing is stored
 * between calls: DOTween's own loop drives the tweens, so each method returns at once and
 * completion is reported only through the callback. The fade helpers tween many components but put
 * the callback on the last tween only, so it runs once.
 */
using DG.Tweening;
using DG.Tweening.Core;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using JetBrains.Annotations;
using UnityEngine.Events;
using System.Linq;

/// <summary>
/// Dotween动画播放控制器
/// </summary>
public static class DoTweenAnimationCtrl
{
    /// <summary>
    /// 物体本身的动画位移
    /// </summary>
    /// <param name="target"></param>
    /// <param name="rotation"></param>
    /// <param name="scale"></param>
    /// <param name="time"></param>
    public static void MoveAndChangeMySelf(Transform target, Vector3 rotation, Vector3 scale, float time, UnityAction callend)
    {
        // dotween播放动画-旋转
        Tweener _tweenr = target.DORotate(rotation, time);
        // The scale tween starts in the same frame with the same duration as the rotation, so the
        // two end together.
        Tweener _tweenScale = target.DOScale(scale, time);
        _tweenr.SetUpdate(true);
        _tweenr.SetEase(Ease.Linear);
        // SetAs copies the rotation tween's settings onto the scale tween, including unscaled
        // update and linear ease. It must come before OnComplete so the callback is not copied as
        // well and runs only once.
        _tweenScale.SetAs(_tweenr);
        _tweenr.OnComplete(delegate
        {
            if (callend != null) { callend(); }
        });
    }
    /// <summary>
    /// 移动并且放大缩小
    /// </summary>
    /// <param name="target"></param>
    /// <param name="Pos"></param>
    /// <param name="time"></param>
    /// <param name="callend"></param>
    public static void MoveToTargetPos(Transform target, Vector3 Pos, float time, UnityAction callend)
    {
        // dotween播放动画-移动
        Tweener _tweenr = target.DOMove(Pos, time);
        // Scales back to Vector3.one while moving, whatever the current scale is.
        Tweener _tweenScale = target.DOScale(Vector3.one, time);
        _tweenr.SetUpdate(true);
        _tweenr.SetEase(Ease.InExpo);
        // As above, copying before OnComplete keeps the callback on the move tween alone. The
        // scale tween inherits InExpo, so both speed up together toward the end.
        _tweenScale.SetAs(_tweenr);
        _tweenr.OnComplete(delegate
        {
            if (callend != null) { callend(); }
        });
    }
    /// <summary>
    /// 移动到某个位置
    /// </summary>
    /// <param name="target"></param>
    /// <param name="Pos"></param>
    /// <param name="time"></param>
    /// <param name="callend"></param>
    public static void MoveTargetToPos(Transform target, Vector3 Pos, float time, Ease ease, UnityAction callend)
    {
        // dotween播放动画-移动
        Tweener _tweenr = target.DOMove(Pos, time);
        _tweenr.SetUpdate(true);
        _tweenr.SetEase(ease);
        _tweenr.OnComplete(delegate
        {
            if (callend != null) { callend(); }
        });
    }
    /// <summary>
    /// 本地坐标移动到某个位置
    /// </summary>
    /// <param name="target"></param>
    /// <param name="pos"></param>
    /// <param name="time"></param>
    /// <param name="ease"></param>
    /// <param name="callend"></param>
    public static void MoveTargetToLocalPos(Transform target, Vector3 pos, float time, Ease ease, UnityAction callend)
    {
        // The move happens in the parent's space, so pos is relative to target.parent rather than
        // a world position.
        Tweener _tweener = target.DOLocalMove(pos, time);
        _tweener.SetUpdate(true);
        _tweener.SetEase(ease);
        _tweener.OnComplete(delegate
        {
            if (callend != null) { callend(); }
        });
    }
    /// <summary>
    /// 移动到Pos坐标
    /// </summary>
    /// <param name="target">移动的物体</param>
    /// <param name="Pos">移动的坐标集合(传入的集合第一个值是起点 最后一个值是终点</param>
    /// <param name="time">移动时间</param>
    /// <param name="ease">缓动类型</param>
    /// <param name="callend">移动完成的回调</param>
    public static void MoveTargetToPos(Transform target, List<Vector3> Pos, float time, Ease ease, UnityAction callend)
    {
        // 线性运动
        TweenerCore<Vector3, DG.Tweening.Plugins.Core.PathCore.Path, DG.Tweening.Plugins.Options.PathOptions> path = target.DOPath(Pos.ToArray(), time, PathType.Linear, PathMode.Full3D);
        // The list is copied to an array for DOPath. Linear moves along straight segments between
        // the points, and Full3D lets all three axes change.
        path.SetUpdate(true);
        path.SetEase(ease);
        path.OnComplete(delegate
        {
            if (callend != null) { callend(); }
        });
    }
    /// <summary>
    /// 动画缩放
    /// </summary>
    /// <param name="target">动作目标</param>
    /// <param name="scaleVector3">缩放比例</param>
    /// <param name="time">专场时间</param>
    /// <param name="callend">回调</param>
    public static void ChangeScaleAndDoAction(Transform target, Vector3 scaleVector3, float time, [CanBeNull] UnityAction callend)
    {
        //播放动画-缩放
        Tweener _tweener = target.DOScale(scaleVector3, time);
        _tweener.SetUpdate(true);
        _tweener.SetEase(Ease.Linear);
        _tweener.OnComplete(delegate
        {
            if (callend != null)
                callend();
        });
    }
    /// <summary>
    /// 动画缩放
    /// </summary>
    /// <param name="target">动作目标</param>
    /// <param name="scaleVector3">缩放比例</param>
    /// <param name="time">专场时间</param>
    /// <param name="callend">回调</param>
    public static void ChangeScaleAndDoAction([CanBeNull] UnityAction callBefore, Transform target, Vector3 scaleVector3, float time, [CanBeNull] UnityAction callend)
    {
        // callBefore runs synchronously before the tween is created, so anything it changes on
        // target is already in place on the first frame of the scale.
        if (callBefore != null)
            callBefore();
        //播放动画-缩放
        Tweener _tweener = target.DOScale(scaleVector3, time);
        // InBack first pulls the value slightly back past its start before heading to the target.
        // For example, scaling from 1 to 0 briefly grows above 1.
        _tweener.SetUpdate(true); _tweener.SetEase(Ease.InBack);
        _tweener.OnComplete(delegate
        {
            if (callend != null)
                callend();
        });
    }
    /// <summary>
    /// 改变缩放
    /// </summary>
    /// <param name="target"></param>
    /// <param name="scaleVector3"></param>
    /// <param name="time"></param>
    public static void ChangeScale(this Transform target, Vector3 scaleVector3, float time = 0.2f)
    {
        //播放动画-缩放
        Tweener _tweener = target.DOScale(scaleVector3, time); _tweener.SetUpdate(true); _tweener.SetEase(Ease.Linear);
    }
    /// <summary>
    /// This overload has no default time, and unlike the one above it reports completion through
    /// callend.
    /// </summary>
    public static void ChangeScale(this Transform target, Vector3 scaleVector3, float time, [CanBeNull] UnityAction callend)
    {
        //播放动画-缩放
        Tweener _tweener = target.DOScale(scaleVector3, time);
        _tweener.SetUpdate(true); _tweener.SetEase(Ease.Linear);
        _tweener.OnComplete(delegate
        {
            if (callend != null)
                callend();
        });
    }


    public static void ChangeColor(this Text target, Color color, float time, [CanBeNull] UnityAction callend = null)
    {
        // An inactive Text gets no tween, and callend is not invoked in that case either.
        if (!target.gameObject.activeSelf)
        {
            return;
        }
        //播放动画-颜色
        Tweener _tweener = target.DOColor(color, time);
        _tweener.SetUpdate(true); _tweener.SetEase(Ease.Linear);
        _tweener.OnComplete(delegate
        {
            if (callend != null)
                callend();
        });
    }
    /// <summary>
    /// 抽奖幻灯灯光跳动
    /// </summary>
    /// <param name="isActive"></param>
    /// <param name="target"></param>
    /// <param name="tagetPos"></param>
    /// <param name="time"></param>
    /// <param name="callend"></param>
    public static void JumpTheImage(bool isActive, Transform target, Vector3 tagetPos, float time, [CanBeNull] UnityAction callend)
    {
        // When isActive is false, nothing is tweened and callend is never called.
        if (isActive)
        {
            //播放动画-移动
            Tweener _tweener = target.DOLocalMove(tagetPos, time, true); _tweener.SetUpdate(true);
            _tweener.SetEase(Ease.Linear);
            // SetAutoKill() makes the tween be destroyed when it completes, so it cannot be
            // replayed afterwards.
            _tweener.SetAutoKill();
            _tweener.OnComplete(delegate
            {
                if (callend != null)
                    callend();
            });
        }

    }
    /// <summary>
    /// 旋转物体
    /// </summary>
    /// <param name="target"></param>
    /// <param name="tagetRoatate"></param>
    /// <param name="time"></param>
    /// <param name="callend"></param>
    public static void RoatateTarget(Transform target, Vector3 tagetRoatate, float time, [CanBeNull] UnityAction callend)
    {
        // LocalAxisAdd treats tagetRoatate as an increment on the current local axes rather than
        // an absolute angle. For example, (0, 0, 90) turns another 90 degrees on every call.
        var _rotater = target.DOLocalRotate(tagetRoatate, time, RotateMode.LocalAxisAdd);
        _rotater.SetUpdate(true); _rotater.SetEase(Ease.Linear);
        _rotater.OnComplete(delegate
        {
            if (callend != null)
                callend();
        });
    }


    /// <summary>
    /// 用透明度动画隐藏
    /// </summary>
    /// <param name="target"></param>
    /// <param name="alpha"></param>
    /// <param name="time"></param>
    /// <param name="callend"></param>
	public static void HideInFade(Transform target, float alpha, float time, [CanBeNull] UnityAction callend = null)
    {
        if (target == null)
        {
            Debug.Log("target is  null !!!");
            return;
        }

        // GetComponentsInChildren includes target's own Image but skips inactive objects.
        List<Image> images = target.gameObject.GetComponentsInChildren<Image>().ToList();
        int _count = images.Count;
        if (_count == 0)
        {
            // In the fallback, GetComponent on each direct child also finds Images on inactive
            // children, which the search above left out. Deeper descendants are not checked.
            for (int i = 0; i < target.childCount; i++)
            {
                Image _childImage = target.GetChild(i).GetComponent<Image>();
                if (_childImage != null)
                    images.Add(_childImage);
            }
            _count = images.Count;
            // With no Image at all, the callback runs right away and the loop below does nothing.
            if (_count == 0 && callend != null)
            {
                callend();
            }
        }

        for (int _index = 0; _index < _count; _index++)
        {
            Image _item = images[_index];

            Tweener _tweener = _item.DOFade(alpha, time);
            _tweener.SetUpdate(true);
            _tweener.SetEase(Ease.Linear);
            // All tweens share one duration and ease and start in the same frame, so the last one
            // finishing marks the end of the whole fade. Only that tween carries the callback;
            // with a single Image, it is that one.
            if (_index == _count - 1)
                _tweener.OnComplete(delegate
                {

                    if (callend != null)
                    {
                        callend();
                    }
                });
        }
    }
    /// <summary>
    /// 用透明度动画隐藏
    /// </summary>
    /// <param name="target"></param>
    /// <param name="alpha"></param>
    /// <param name="time"></param>
    /// <param name="callend"></param>
    public static void HideInFade(GameObject target, float alpha, float time, [CanBeNull] UnityAction callend)
    {
        // Only active SpriteRenderers on target and its children are found, and there is no
        // direct-child fallback as in the Transform overload.
        SpriteRenderer[] _rende = target.GetComponentsInChildren<SpriteRenderer>();
        int _count = _rende.Length;
        // With an empty set, the callback runs immediately and no tween starts.
        if (_count == 0 && callend != null)
        {
            callend();
        }

        for (int _index = 0; _index < _count; _index++)
        {
            SpriteRenderer _item = _rende[_index];

            Tweener _tweener = _item.DOFade(alpha, time);
            _tweener.SetUpdate(true);
            _tweener.SetEase(Ease.Linear);
            if (_index == _count - 1)
                _tweener.OnComplete(delegate
                {

                    if (callend != null)
                    {
                        callend();
                    }
                });
        }
    }

    /// <summary>
    /// 用透明度动画隐藏（协程，等待结束后回调）
    /// </summary>
    /// <param name="target"></param>
    /// <param name="alpha"></param>
    /// <param name="time"></param>
    /// <param name="callend"></param>
    public static IEnumerator HideInFadeUseItween(Transform target, float alpha, float time, [CanBeNull] UnityAction callend)
    {
        Image[] _images = target.GetComponentsInChildren<Image>();
        int _count = _images.Length;

        // With no Images, the callback runs at once and the coroutine ends without ever yielding.
        if (_count == 0 && callend != null)
        {
            callend();
        }
        for (int _index = 0; _index < _count; _index++)
        {
            Image _item = _images[_index];

            Tweener _tweener = _item.DOFade(alpha, time);
            _tweener.SetUpdate(true);
            _tweener.SetEase(Ease.InCirc);
            // Every tween but the last is only started. The coroutine yields once, after starting
            // the final tween, then waits the fade duration before calling back. For example, with
            // 3 images and time 0.5, three fades start this frame and the callback runs about 0.5
            // real seconds later.
            if (_index != _count - 1)
            {
                continue;
            }
            // WaitForSecondsRealtime uses unscaled time, like the tweens. This must be
            // run with StartCoroutine.
            yield return new WaitForSecondsRealtime(time);

            if (callend != null)
            {
                callend();
            }

        }
    }

    /// <summary>
    /// 调用iTween动画播放
    /// </summary>
    /// <param name="target"></param>
    /// <param name="args"></param>
    /// <param name="action"></param>
    public static void ScaleTo(GameObject target, Hashtable args, UnityAction action) {
        // The args are forwarded straight to iTween.ScaleTo, so the keys in args decide the target
        // scale, the duration and any iTween callbacks.
        iTween.ScaleTo(target, args);
    }
}
