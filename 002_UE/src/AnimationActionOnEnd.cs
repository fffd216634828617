/*
 * When ActionOnEnd is called, the Animator is switched off and, after a random 0 to 2 second wait,
 * switched on again and replayed with Play(0).
 */
using System.Collections;
using UnityEngine;

public class AnimationActionOnEnd : MonoBehaviour
{

    private Animator MyAnimator;

    private void Awake()
    {
        MyAnimator = gameObject.GetComponent<Animator>();
    }
    public void ActionOnEnd()
    {
        MyAnimator.enabled = false;

        float time = Random.Range(0f, 2f);
        StartCoroutine(StartThenimatorAgain(time));
    }

    IEnumerator StartThenimatorAgain(float time)
    {
        yield return new WaitForSeconds(time);

        MyAnimator.enabled = true;

        MyAnimator.Play(0);

    }
}
