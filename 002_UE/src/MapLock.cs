/*
 * Shows a seal over the map. Awake records the seal image's scale and hides it. LockNow blocks
 * input, shows the image at 1.5 times that scale with a sound and a particle, and tweens it back
 * down in 0.4 s. When the tween ends, it fires LockMapEvent and then the caller's action.
 */
using JetBrains.Annotations;
using UnityEngine;
using UnityEngine.Events;

/// <summary>
/// 地图封印：第3关指引里展示地图被封印（后面的区域要解锁才能去），
/// 然后通知第一阶段的蝴蝶锁检查能否打开。
/// </summary>
public class MapLock : MonoBehaviour
{
    public static MapLock Instance;

    /// <summary>
    /// 封印的图片
    /// </summary>
    [SerializeField] private GameObject _lockGameObject;

    private Vector3 _origionVector3;

    [UsedImplicitly]
    private void Awake()
    {
        if (Instance == null)
        {
            Instance = this;
        }
        // Read before any LockNow call, because LockNow overwrites localScale; a base of 1 starts
        // each play at 1.5 and shrinks back to 1.
        _origionVector3 = _lockGameObject.transform.localScale;
        _lockGameObject.SetActive(false);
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
    /// 播放封印，完成之后执行 action
    /// </summary>
    public void LockNow(UnityAction action)
    {
        // Nothing in LockNow undoes this block.
        CommonTools.CanNotPlayNow();
        _lockGameObject.SetActive(true);
        _lockGameObject.transform.localScale = _origionVector3 * 1.5f;
        SoundControl.Instance.PlaySound("SM01_044_SE", 0.7f);
        CommonTools.PlayTheParticl(_lockGameObject.transform, CommonTools.EffectLevelButtonForOpenName);
        DoTweenAnimationCtrl.ChangeScale(_lockGameObject.transform, _origionVector3, 0.4f, () =>
        {
            //满足条件的区域打开，其余的保持封印
            CommonTools.LockMapEvent.Invoke();
            if (action != null)
            {
                action();
            }
        });
    }
}
