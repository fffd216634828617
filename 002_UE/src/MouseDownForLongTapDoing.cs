/*
 * Raises LongTapandClickEvent repeatedly while a pointer is held, or once on a short click.
 * Pointer down starts a coroutine that adds up unscaled frame time and fires the event each time
 * the total passes 0.15 seconds. If it never fires before release, Isclick stays true, so the
 * click handler fires the event once and clears the flag.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using UnityEngine.EventSystems;
using UnityEngine.Events;

public class MouseDownForLongTapDoing : MonoBehaviour, IPointerClickHandler, IPointerDownHandler, IPointerUpHandler {

    public UnityEvent LongTapandClickEvent = new UnityEvent();
    [SerializeField ][HideInInspector ]public bool IsUp = false;
    [HideInInspector ][SerializeField ]public bool Isclick = false;

    public void OnPointerDown(PointerEventData eventData) {
        IsUp = false;
        StartCoroutine(IsDownOrUp());
    }

    public void OnPointerUp(PointerEventData eventData) {
        IsUp = true;
    }

    public void OnPointerClick(PointerEventData eventData) {
        if (!Isclick) {
            return;
        }
        Isclick = false;
        DoTheLongTap();
    }

    void DoTheLongTap() {
        LongTapandClickEvent.Invoke();
    }

    /// <summary>
    /// Polls once per frame until IsUp is set. After 0.2 seconds of holding, for example, the event
    /// has fired once and the timer has restarted from zero.
    /// </summary>
    IEnumerator IsDownOrUp() {
        float times = 0;
        bool longTapped = false;
        while (true) {
            times += Time.unscaledDeltaTime;
            if (times > 0.15f) {
                DoTheLongTap();
                Isclick = false;
                longTapped = true;
                times = 0;
            }
            // Recomputed every frame, so a click counts only when no repeat fired during this
            // press.
            Isclick = !longTapped;
            if (IsUp) {
                break;
            }
            yield return null;
        }

    }
}
