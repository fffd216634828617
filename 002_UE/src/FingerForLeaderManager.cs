/*
 * Places a guide finger at a world point and loops a tap or swipe tween on the finger image until
 * it is hidden. Awake registers the first instance and hides the object, so nothing shows until
 * Init. SetState(false) kills the tween before deactivating.
 */
using DG.Tweening;
using JetBrains.Annotations;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 新手指引的手指：放到要点击的位置上，播放点击或者滑动的动画
/// </summary>
public class FingerForLeaderManager : MonoBehaviour
{
    public static FingerForLeaderManager Instance;

    /// <summary>
    /// 手指图片，动画作用在它上面
    /// </summary>
    [SerializeField] private Image _fingerImage;

    // 滑动一格的距离
    private const float SwipeDistance = 80f;

    [UsedImplicitly]
    private void Awake()
    {
        if (Instance == null)
        {
            Instance = this;
        }
        gameObject.SetActive(false);
    }

    [UsedImplicitly]
    private void OnDestroy()
    {
        if (Instance == this)
        {
            Instance = null;
        }
    }

    /// <summary>
    /// 把手指放到 posVector3 (世界坐标) 并播放动画
    /// </summary>
    /// <param name="animationType">0 点击，1 横向滑动，2 纵向滑动</param>
    public void Init(Vector3 posVector3, int animationType)
    {
        transform.position = posVector3;
        // Moves the finger to the end of its parent's children so it draws above sibling UI.
        transform.SetAsLastSibling();
        SetState(true);
        PlayAnimtion(animationType);
    }

    /// <summary>
    /// 显示或隐藏手指，隐藏时停止动画
    /// </summary>
    public void SetState(bool isShow)
    {
        if (!isShow)
        {
            _fingerImage.transform.DOKill();
        }
        gameObject.SetActive(isShow);
    }

    /// <summary>
    /// 播放手指动画
    /// </summary>
    /// <param name="type">0 点击，1 横向滑动，2 纵向滑动</param>
    public void PlayAnimtion(int type)
    {
        Transform finger = _fingerImage.transform;
        // Kills any running tween and resets position and scale first, so switching type does not
        // start from an offset or scale left by the old loop.
        finger.DOKill();
        finger.localPosition = Vector3.zero;
        finger.localScale = Vector3.one;
        switch (type)
        {
            case 1:
                // Infinite yoyo loop of 80 units right and back, 0.8 s each way. It runs on
                // unscaled time, so it keeps moving while timeScale is 0.
                finger.DOLocalMove(new Vector3(SwipeDistance, 0, 0), 0.8f).SetLoops(-1, LoopType.Yoyo).SetUpdate(true);
                break;
            case 2:
                finger.DOLocalMove(new Vector3(0, -SwipeDistance, 0), 0.8f).SetLoops(-1, LoopType.Yoyo).SetUpdate(true);
                break;
            default:
                finger.DOScale(Vector3.one * 0.8f, 0.4f).SetLoops(-1, LoopType.Yoyo).SetUpdate(true);
                break;
        }
    }
}
