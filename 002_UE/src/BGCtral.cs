/*
 * Fades this sprite from zero alpha, loads scene "2" in the fade callback, then fades the sprite
 * out and destroys its object.
 */
using UnityEngine;

public class BGCtral : MonoBehaviour {

    public SpriteRenderer spr;
	// Use this for initialization
	void Start () {
        spr = GetComponent<SpriteRenderer>();
        // Keeps the tint but zeroes alpha so the first fade starts invisible.
        spr.color = new Color(spr.color.r, spr.color.g, spr.color.b, 0);
       
        DoTweenAnimationCtrl.HideInFade(gameObject, 1, 0.4f, () =>
        {
            Application.LoadLevel("2");

            spr.color = new Color(spr.color.r, spr.color.g, spr.color.b, 1);
            DoTweenAnimationCtrl.HideInFade(gameObject, 0, 0.7f, () =>
            {
                Destroy(gameObject);
            });
           
        });
    }
	
	// Update is called once per frame
	void Update () {
	
	}
}
