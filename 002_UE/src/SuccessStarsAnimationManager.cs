using System.Collections;
using UnityEngine;
using UnityEngine.Events;

public class SuccessStarsAnimationManager : MonoBehaviour
{
    #region Esential fields
    [SerializeField] //获得的星的动画
    private Animator StarsAnimation;
    #endregion
    public IEnumerator PlayGetStars(int num, UnityAction action)
    {
        // The animator is enabled before Play so the state can start even if it was disabled.
        StarsAnimation.enabled = true;
        string na;
        switch (num)
        {
            case 1:
                na = "getstar1";
                break;
            case 2:
                na = "getstar2";
                break;
            case 3:
                na = "getstar3";
                break;
            // Any count outside 1 to 3 plays nothing and the callback never runs.
            default:
                yield break;
        }
        StarsAnimation.Play(na);
        // Play takes effect on the next update, so wait a frame before reading the current clip.
        yield return null;
        // The delay is the clip duration plus 0.25 seconds.
        float time = StarsAnimation
            ? StarsAnimation.GetCurrentAnimatorStateInfo(0).length + .25f
            : 0.5f;
        //动画播完后执行的回调

        Timer.createTimer("EffAnimation_StarForSuccessUi")
            .startTiming(time, action, null, true, false, true);
    }
}
