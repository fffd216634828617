/*
 * Draws a number as a row of digit sprites. Each character picks the sprite named
 * NameForGetNumSprite plus that character and shows it on one of the TranCh children, placed by
 * alignment. The animated overload staggers a squash tween per digit, SetTheText counts up from
 * the previous score, and InitNum preloads digit sprites once.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

 public class TextInImages : MonoBehaviour
{
    public string NameForGetNumSprite = "btn_stage_num0";
    public int MaxLongLength = 4;
    public TextPos TextPosOn;
    public float DistanceBetween;
    public Transform[] TranCh;

    private int scoreNow;
    private int _lastScore;
    private int curNum;
    private int _cur;
    private bool IsChange;

    public void ShowText(string num)
    {
        // A slash picks the sprite with the "s" suffix, so "12/30" becomes "12s30".
        num = num.Replace('/', 's');
        string resultString = num;
        // Extra characters are cut from the right: "12345" with a limit of 4 shows "1234". TranCh
        // needs at least as many children as characters shown.
        if (resultString.Length > MaxLongLength)
            resultString = resultString.Remove(MaxLongLength, resultString.Length - MaxLongLength);
        foreach (Transform tr in TranCh)
            tr.gameObject.SetActive(false);
        int myLength = resultString.Length;
        for (int i = 0; i < myLength; i++)
        {
            TranCh[i].gameObject.SetActive(true);
            Image images = TranCh[i].GetComponent<Image>();
            // When aligned right, characters are read in reverse, so child 0 holds the last digit
            // at x 0 and later children step left.
            images.sprite = ResourceManager.SpriteOfHero(NameForGetNumSprite + resultString[TextPosOn == TextPos.onright ? myLength-1-i : i]);
            images.SetNativeSize();
            TranCh[i].localPosition = new Vector3(getThePos_X(i,myLength), 0f, 0f);
        }

    }
    /// <summary>
    /// For example, centered with 3 characters and a spacing of 20, the positions are -20, 0 and
    /// 20.
    /// </summary>
    private float getThePos_X(int index,int length)
    {

        switch (TextPosOn)
        {
            case TextPos.onleft:
                return (DistanceBetween) * index;
            case TextPos.center:
                return (DistanceBetween) * (index - (length - 1) * 0.5f);
            case TextPos.onright:
                return (DistanceBetween) * (-index);
            default:
                return (DistanceBetween) * (index - (length - 1) * 0.5f);
        }
    }
    public void ShowText(string num, bool isUseAnimation)
    {
        if (!isUseAnimation)
        {
            ShowText(num);
            return;
        }
        string resultString = num;
        if (resultString.Length > MaxLongLength)
            resultString = resultString.Remove(MaxLongLength, resultString.Length - MaxLongLength);
        foreach (Transform tr in TranCh)
            tr.gameObject.SetActive(false);
        int strLength = resultString.Length;
        for (int i = 0; i < strLength; i++)
        {
            TranCh[i].gameObject.SetActive(true);
            Image images = TranCh[i].GetComponent<Image>();
            TranCh[i].localPosition = new Vector3(getThePos_X(i,strLength), 0f, 0f);
            // Characters are taken in reverse for right alignment, and each animation starts 0.1 s later per index.
            // This overload skips the slash mapping.
            StartCoroutine(DoAnimation(images, ResourceManager.SpriteOfHero( NameForGetNumSprite + resultString[TextPosOn == TextPos.onright ? strLength-1-i : i]), i));

        }

    }
    /// <summary>
    /// A gain of at most 10 shows the new score at once; a larger gain shows the old score and
    /// counts up. From 100 to 150 the count-up steps by 10, and from 100 to 137 it steps by 1 each
    /// frame.
    /// </summary>
    public IEnumerator SetTheText(int score)
    {
        _lastScore = scoreNow;
        // Stopping by name only affects a coroutine started by name, which is why it is started
        // with a string below.
        StopCoroutine("ChangeTheNum");
        ShowText((score - _lastScore) <= (10) ? score.ToString() : _lastScore.ToString(), true);
        scoreNow = score;
        curNum = scoreNow - _lastScore;

        yield return new WaitForEndOfFrame();
        StartCoroutine("ChangeTheNum");

    }
    IEnumerator ChangeTheNum()
    {
        int cur = 0;
        while (cur <= curNum)
        {
            yield return new WaitForEndOfFrame();
            cur += (curNum % 10 == 0) ? 10 : 1;
            if (cur <= curNum) ShowText((_lastScore + cur).ToString(), true);
        }
        // The baseline catches up to the latest score once counting ends.
        _lastScore = scoreNow;
    }
    private static IEnumerator DoAnimation(Image images, Sprite curSprite, float time)
    {
        Sprite oldSprtie = images.sprite;
        images.sprite = curSprite;
        images.SetNativeSize();
        yield return new WaitForSeconds(0.1f * time);
        Vector3 scale = Vector3.one;
        // The digit squashes to (0.8, 3) for 0.05 s and then returns to unit scale, but only when
        // its sprite actually changed.
        if (oldSprtie != curSprite)
            DoTweenAnimationCtrl.ChangeScaleAndDoAction(images.transform, new Vector3(scale.x * 0.8f, scale.y * 3, scale.z), 0.05f, () =>
            {
                DoTweenAnimationCtrl.ChangeScaleAndDoAction(images.transform, Vector3.one, 0.05f, null);
            });
    }

    private static bool isInitNumed;
    public static void InitNum()
    {
        // A static flag, so the preload runs only once for all instances; the loaded sprites are
        // not kept here.
        if (isInitNumed)
        {
            return;
        }
        isInitNumed = true;
        for (int i = 0; i < 10; i++)
        {
            ResourceManager.SpriteOfHero("num" + i);
            ResourceManager.SpriteOfHero("num_buy_big" + i);
        }
    }
}
