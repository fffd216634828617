/*
 * Gives a UI element a press effect. Pointer down shrinks it over 0.2s to 90% of the scale it had
 * in Awake, and pointer up and click scale it back over 0.1s; a click can also play a named sound.
 * The tweens use SetUpdate(true), so they still run while Time.timeScale is zero. The component
 * also filters raycasts, so the element stops taking pointer events when IsEgnoreTheRaycast is
 * false or its Button is not interactable.
 */
using DG.Tweening;
using JetBrains.Annotations;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class OnClickButtonAnimationManager : MonoBehaviour, IPointerClickHandler, IPointerDownHandler, IPointerUpHandler, ICanvasRaycastFilter
{
    private Vector3 originVector3;

    private Tweener _myTweener;

    private Tweener _myTweenerBack;

    private Button myButton;

    public string SoundWheOnclick = string.Empty;

    public bool IsEgnoreTheRaycast = true;

    [UsedImplicitly]
    private void Awake()
    {
        myButton = transform.GetComponent<Button>();
        if (myButton != null)
        {
            myButton.colors = new ColorBlock()
            {
                normalColor = new Color(255, 255, 255, 255),
                pressedColor = new Color(200, 200, 200, 255),
                disabledColor = CommonTools.DisableButtonColor,
                colorMultiplier = 1f,
                fadeDuration = 0.1f,
                highlightedColor = new Color(245, 245, 245, 255),
            };
        }

        // Captured once, so later changes to localScale are not picked up as the rest scale.
        originVector3 = transform.localScale;

        _myTweener = transform.DOScale(originVector3 * 0.9f, 0.2f)
            .SetUpdate(true)
            .SetEase(Ease.Linear)
            .Pause();
        _myTweenerBack = transform.DOScale(originVector3, 0.1f)
            .SetAs(_myTweener).Pause();
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        if (!string.IsNullOrEmpty(SoundWheOnclick))
        {
            SoundControl.Instance.PlaySound(SoundWheOnclick, 0.7f);
        }
        // Complete jumps the shrink to its end before the grow-back starts. Pointer up arrives
        // before click, so on a normal tap the grow-back is started twice.
        _myTweener.Complete();
        _myTweenerBack = transform.DOScale(originVector3, 0.1f)
            .SetUpdate(true)
            .SetEase(Ease.Linear)
            .Play();
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        _myTweener.Complete();
        _myTweenerBack = transform.DOScale(originVector3, 0.1f)
            .SetUpdate(true)
            .SetEase(Ease.Linear)
            .Play();
    }

    public void OnPointerDown(PointerEventData eventData)
    {
        // A new shrink tween is created on each press and plays at once, replacing the paused one
        // made in Awake.
        _myTweener = transform.DOScale(originVector3 * 0.9f, 0.2f).SetUpdate(true).SetEase(Ease.Linear);
    }

    public bool IsRaycastLocationValid(Vector2 sp, Camera eventCamera)
    {
        if (myButton != null)
        {
            // Returning false makes this graphic miss raycasts, so pointer events pass through it.
            return IsEgnoreTheRaycast && myButton.interactable;
        }
        return IsEgnoreTheRaycast;
    }
}
