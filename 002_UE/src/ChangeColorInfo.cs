/*
 * Resets a renderer's material colour to a start value, then tweens it to a target after a delay
 * and runs an optional callback.
 */
using UnityEngine;
using DG.Tweening;
using System.Linq;

public class ChangeColorInfo : MonoBehaviour
{

    public static void ChangeColor(GameObject obj, Color from, Color to, float time, float delayTime, UnityEngine.Events.UnityAction ua = null)
    {
        obj.transform.DOKill();
        Renderer rr = obj.GetComponent<Renderer>();
        if (rr == null)
        {
            Debug.LogWarning("change color error ! none renderer");
            return;
        }

        rr.material.color = from;

        // from is reapplied when the delayed tween starts.
        rr.material.DOColor(to, time).SetDelay(delayTime).OnStart(() =>
        {
            rr.material.color = from;
        }).OnComplete(() =>
        {
            if (ua != null)
            {
                ua.Invoke();
            }

        });
    }
}
