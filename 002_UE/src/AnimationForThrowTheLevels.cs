/*
 * Coroutine that plays a throw-away effect for a stage. It hides the given sprite renderer and
 * copies its sprite onto every child renderer of this object. It then starts the Animator from its
 * first state, waits the state's length plus 0.5 s, runs the callback, shows the renderer again
 * and deactivates itself.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.Events;

/// <summary>
/// 控制客栈关卡删除动画的播放
/// </summary>
public class AnimationForThrowTheLevels : MonoBehaviour
{
    public IEnumerator InitAnimation(SpriteRenderer sp, UnityAction action)
    {
        gameObject.SetActive(true);
        sp.enabled = false;

        var images = transform.GetComponentsInChildren<SpriteRenderer>();
        Debug.Log("_________" + images.Length);
        for (var i = 0; i < images.Length; i++)
        {
            CommonTools.SetTheSpriteOfImage(images[i], sp.sprite);
            Debug.Log(images[i].name + "=-------------------------" + sp.sprite.name);
        }

        var ani = GetComponent<Animator>();
        if (ani != null)
        {
            ani.enabled = true;
            ani.Play(0);
        }

        // Without an Animator the wait is only the extra 0.5 s.
        var time = ani == null ? 0 : ani.GetCurrentAnimatorStateInfo(0).length;
        Debug.Log((ani != null && ani.enabled) + " ***************** " + time + "_________" + images.Length + "_________" + gameObject.activeSelf);

        yield return new WaitForSeconds(time + 0.5f);

        if (action != null) action();

        sp.enabled = true;
        gameObject.SetActive(false);
    }
}
