/*
 * Delays an object's appearance. Each time it is enabled, it hides the renderer and animator and
 * waits time × index seconds. It then shows the object and plays the first animation, and
 * optionally a second one.
 */
using UnityEngine;
using System.Collections;

public class AmazingAR : MonoBehaviour {

    Animator ar;
    public bool isTwo;
    public int index = 1;
    public float time = 0.03f;
    public int index2 = 1;
    string animNameFirst = "amazing";
    string animName = "jiesuan3";
    // Use this for initialization
    void Start () {
        
    }

    void OnEnable()
    {
        gameObject.GetComponent<Renderer>().enabled = false;
        ar = GetComponent<Animator>();
        ar.enabled = false;

         // With the defaults 0.03 × 1 the wait is 0.03 seconds; index 4 would give 0.12.
         StartCoroutine(Call(time * index));

    }

    IEnumerator Call(float t)
    {
        yield return new WaitForSeconds(t);

        gameObject.GetComponent<Renderer>().enabled = true;

        ar.enabled = true;
        ar.Play(animNameFirst);
        if (isTwo)
        {
            yield return new WaitForSeconds(ar.GetCurrentAnimatorStateInfo(0).length + index2 * time);
            ar.Play(animName);
        }
    }
}
