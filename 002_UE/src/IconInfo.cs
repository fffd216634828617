/*
 * Shows a timed icon overlay and keeps cycling a sprite animation while the object is enabled; the
 * most recently awakened instance is reachable through the static field.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class IconInfo : MonoBehaviour
{
    public List<Sprite> spIconL;
    public List<Sprite> shouL;
    public SpriteRenderer shan;
    public SpriteRenderer icon;


    public static IconInfo instance;
    void Awake() {
        instance = this;
    }

    public GameObject sg;
    

    void OnEnable() {
        StartCoroutine("StartShow");
    }
    /// <summary>
    /// Waits 0.7 seconds before each step, so index 1 is the first frame shown (index 0 for a
    /// one-item list); the list must hold at least one sprite.
    /// </summary>
    IEnumerator StartShow() {
        int i = 0;
        while (true) {
            yield return new WaitForSeconds(0.7f);
            i++;
            if (i >= shouL.Count) {
                i = 0;
            }
            shan.sprite = shouL[i];
        }
    }

    public void Show(int state, float time) {
        if (GameManager.Instance.roleInfo.roleName == "01_SailorMoon") {
            return;
        }
        // An out-of-range state leaves the previous icon sprite in place.
        if (state < spIconL.Count)
        icon.sprite = spIconL[state];

        
        SetState(true);
        Timer.createTimer("showIcon").startTiming(time, ()=> {
            SetState(false);
        });
    }
    public void SetState(bool state) {
        sg.SetActive(state);
    }
}
