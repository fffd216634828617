/*
 * Places a star or collected-item icon under a given parent, either at once or with a spawned
 * effect, a tween or a child animation. The effect methods hide this object's own Image,
 * instantiate an effect, and run the optional callback through a named Timer whose delay comes
 * from the effect's Animator. The other methods resize this object's Image, or the AnimationForBox
 * child, to a fixed square. Every public method except ShowTheStars first activates the object
 * through HideOrShowTheStar.
 */
using JetBrains.Annotations;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;


public class StarAnimationCtrl : MonoBehaviour
{
    /// <summary>
    /// Used only by the sprite overload of ShowTheStarsNoAnimation. It must carry an Animator,
    /// because that method calls Play on it without checking.
    /// </summary>
    [SerializeField] public Image AnimationForBox;

    public void ShowTheStars(Transform parent, [CanBeNull] UnityAction action)
    {
        transform.SetParent(parent);
        transform.localPosition = Vector3.zero;

        var uiForSelf = GetComponent<Image>();
        uiForSelf.enabled = false;

        transform.localScale = Vector3.one;
        var objForPlayAnimation = ResourceManager.CreateAndSetTheUi(null, "EffAnimation_StarForSuccessUi");
        var obj = Instantiate(objForPlayAnimation);
        // The effect goes under the new parent's own parent, at this object's world position, so
        // it is not a child of parent.
        obj.SetParent(transform.parent.parent);
        obj.position = transform.position;
        obj.transform.localScale = Vector3.one;
        obj.gameObject.SetActive(true);
        var objAnimator = obj.GetComponentInChildren<Animator>();
        // Length counts the clips playing on layer 0, so one clip gives 0.5 s. Without an Animator
        // the delay is also 0.5 s.
        var showTime = objAnimator ? objAnimator.GetCurrentAnimatorClipInfo(0).Length * 0.5f : 0.5f;

        Timer.createTimer("EffAnimation_StarForSuccessUi")
            .startTiming(showTime, action);
    }

    public void ShowTheStarsInGmaeUi(Transform parent, Vector3 origionPos, Vector3 posOfParent)
    {
        HideOrShowTheStar(true);
        transform.localScale = Vector3.one * 6f;
        transform.localPosition = origionPos;

        var useSprite = GetComponent<Image>();
        // parent must be a RectTransform, or the cast yields null and reading sizeDelta throws.
        // The star becomes a square as wide as parent.
        var rentForUi = parent as RectTransform;
        useSprite.rectTransform.sizeDelta = Vector2.one * rentForUi.sizeDelta.x;
        DoTweenAnimationCtrl.MoveToTargetPos(transform, posOfParent, 0.4f, () =>
        {
            // Reparenting waits for the 0.4 s tween to finish. This SetParent keeps world
            // transforms, so only the local position is reset to centre the star on parent.
            transform.SetParent(parent);
            transform.localPosition = Vector3.zero;
        });
    }

    public void ShowTheStarsNoAnimation(Transform parent)
    {
        HideOrShowTheStar(true);
        transform.localScale = Vector3.one;
        var useSprite = GetComponent<Image>();
        useSprite.rectTransform.sizeDelta = Vector2.one * 38f;
        // Passing false keeps the local values set above, so the scale of one is relative to
        // parent. The local position is not reset.
        transform.SetParent(parent, false);
    }

    public void ShowTheStarsNoAnimation(Transform parent, Sprite sprite)
    {
        HideOrShowTheStar(true);
        transform.localScale = Vector3.one;
        
        var useSprite = GetComponent<Image>();
        useSprite.enabled = false;
        
        CommonTools.SetTheSpriteOfImage(AnimationForBox, sprite);
        AnimationForBox.rectTransform.sizeDelta = Vector2.one * 40f;
        transform.SetParent(parent, false);

        // Activated only after reparenting, then its Animator is restarted with Play(0).
        AnimationForBox.gameObject.SetActive(true);
        AnimationForBox.GetComponent<Animator>().Play(0);
    }


    public void ShowTheCollection(Transform parent, Sprite sprite, [CanBeNull] UnityAction action)
    {
        HideOrShowTheStar(true);
        // Only the world position follows parent; this object is not reparented.
        transform.position = parent.position;
        var uiForSelf = GetComponent<Image>();
        uiForSelf.enabled = false;

        var objForPlayAnimation = ResourceManager.Instance.LoadEffect("eff_suipian");
        var obj = Instantiate(objForPlayAnimation);
        var uiCoupons = obj.GetComponentsInChildren<Image>();
        foreach (var t in uiCoupons)
        {
            CommonTools.SetTheSpriteOfImage(t, sprite);
            t.rectTransform.sizeDelta = Vector2.one * 50f;
        }

        // The effect becomes a child of this object, so hiding this object also hides the effect.
        obj.SetParent(transform);
        obj.position = transform.position;
        obj.transform.localScale = Vector3.one;
        obj.gameObject.SetActive(true);
        var objAnimator = obj.GetComponentInChildren<Animator>();
        var showTime = objAnimator ? objAnimator.GetCurrentAnimatorClipInfo(0).Length * 0.5f : 0.5f;

        // The delay is halved again, so one clip gives 0.25 s.
        Timer.createTimer(@"eff_suipian")
            .startTiming(showTime * 0.5f, action);
    }

    public void ShowTheCollection(Transform parent, Sprite sprite)
    {
        HideOrShowTheStar(true);
        transform.SetParent(parent);
        transform.position = parent.position;
        transform.transform.localScale = Vector3.one;

        // This Image is not re-enabled here if an earlier call disabled it.
        var useSprite = GetComponent<Image>();
        CommonTools.SetTheSpriteOfImage(useSprite, sprite);
        useSprite.rectTransform.sizeDelta = Vector2.one * 50f;
    }


    public void HideOrShowTheStar(bool isShow)
    {
        gameObject.SetActive(isShow);
    }
}
