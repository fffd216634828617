/*
 * Picks the background sprite from the current level number at Start and attaches an effect loaded
 * through ResourceManager. SetRabinowBg later swaps in a different sprite and effect while a white
 * overlay fades away over changeTime. The static instance points at whichever object ran Start
 * last.
 */
using UnityEngine;
using DG.Tweening;

public class BGInfo : MonoBehaviour {

    public Sprite[] bgSprites;
    bool isChangedRabinow = false;
    public GameObject Effect;
    public GameObject bg, white;
    public Sprite[] bgLowSprites;
    public SpriteRenderer bgLow;
    public static BGInfo instance;
    public float changeTime = 1f;
    // Use this for initialization
    void Start() {

        instance = this;
        float curLv = GameManager.Instance.CurLVL_V2.x;
        // Branches are tried in order, so level 39, which matches the first and second sets, gets
        // sprite 0; a level outside every set keeps its existing sprite.
        if (curLv <= 8 || (curLv <= 8 || curLv >= 21 && curLv <= 26 || curLv >= 31 && curLv <= 39 || curLv >= 61 && curLv <= 70 || curLv >= 76 && curLv <= 79))
        {
            SetBg(bg, 0);
        }

        else if (curLv >= 9 && curLv <= 20 || curLv >= 27 && curLv <= 30 || curLv >= 39 && curLv <= 45 || curLv >= 55 && curLv <= 60 || curLv >= 71 && curLv <= 75
            || curLv >= 80 && curLv <= 85)
        {
            SetBg(bg, 1);
        }
        else if (curLv >= 86 && curLv <= 90)
        {
            SetBg(bg, 2);
        }
        SetbgEffect("renwuqipaobeijing");
    }

    private void SetBg(GameObject go, int index)
    {
        go.GetComponent<SpriteRenderer>().sprite = bgSprites[index];
    }

    public void SetRabinowBg()
    {
        if (white != null)
            white.SetActive(true);
        white.transform.localPosition = new Vector3(0,0,-0.01f);
        SetBg(bg, 5);
        // The overlay fades linearly to transparent and then deactivates itself.
        white.transform.GetComponent<Renderer>().material.DOColor(new Color(1,1,1,0), changeTime).SetEase<Tweener>(Ease.Linear).OnComplete(() => { white.SetActive(false); });
        // The old effect is destroyed before the new one is created and stored in the same field.
        Destroy(Effect);
        SetbgEffect("eff-renwubeijing");
    }

    void SetbgEffect(string preName)
    {
        Effect = ResourceManager.Instance.GetEffect(preName).gameObject;
        Effect.transform.SetParent(transform);
        Effect.transform.localPosition = new Vector3(0, 0, 1);
    }
    void qn()
    {
        white.SetActive(false);
    }
}
