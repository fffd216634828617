/*
 * Spins the object endlessly about Vector3.back, applying each frame's increase of a looping
 * 0-to-178 speed-based tween.
 */
using UnityEngine;
using DG.Tweening;
/// <summary>
/// 图表旋转动画脚本
/// </summary>
public class AnimationForRotateMyself : MonoBehaviour {

    Tweener tweenr;
    float speed = 10;
    float lastP;

    void OnDestroy()
    {
        tweenr.Pause();
    }
    void OnEnable()
    {
        lastP = 0;
        tweenr = DOTween.To(() => 0, p => {
            // When the loop wraps, p drops below lastP, so adding 178 keeps the rotation step
            // positive.
            transform.Rotate(Vector3.back, p >= lastP ? p - lastP : p + 178 - lastP);
            lastP = p;
        },178, speed).SetSpeedBased().SetLoops(-1);
    }
    void OnDisable()
    {
        tweenr.Pause();
    }
}
