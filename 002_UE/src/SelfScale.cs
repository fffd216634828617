/*
 * On Start, clears any tweens on the object, sets it to oldScale, then makes it scale to one and
 * back every 0.3 s, forever.
 */
using DG.Tweening;
using UnityEngine;

/// <summary>
/// 给方块做大小变化的动画
/// </summary>
public class SelfScale : MonoBehaviour
{
    public Vector3 oldScale = new Vector3(0.8f,0.8f,0.1f);
    private void Start()
    {
        transform.DOKill(false);
        transform.localScale = oldScale;
        transform.DOScale(Vector3.one, 0.3f).SetLoops(-1, LoopType.Yoyo);
    }
}
