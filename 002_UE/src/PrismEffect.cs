using System.Collections;
using UnityEngine;

/// <summary>
/// 棱镜 (prefab Prefabs/Boss/Prism) 的特效: one colour effect per element colour (children "Effect0",
/// "Effect1"... unless wired in the inspector), a flash when it is hit and the finished state.
/// </summary>
public class PrismEffect : MonoBehaviour
{
    //每种颜色的特效, index = element code - 1
    [SerializeField]
    private GameObject[] colorEffects;
    //被攻击时的发光
    [SerializeField]
    private GameObject faGuang;
    //被打满后的状态
    [SerializeField]
    private GameObject complete;
    //发光的时间
    public float faGuangTime = 0.5f;

    //当前显示的颜色
    private int indexNow = -1;
    private bool isComplete;

    void Awake()
    {
        if (faGuang != null)
        {
            faGuang.SetActive(false);
        }
        if (complete != null)
        {
            complete.SetActive(false);
        }
    }

    /// <summary>
    /// 显示 (或隐藏) 一种颜色的特效; the other colours are hidden
    /// </summary>
    public void SetEffect(int index, bool isShow)
    {
        if (isComplete)
        {
            return;
        }
        int count = Mathf.Max(ColorCount(), index + 1);
        for (int i = 0; i < count; i++)
        {
            GameObject eff = GetColorEffect(i);
            if (eff != null)
            {
                eff.SetActive(isShow && i == index);
            }
        }
        indexNow = isShow ? index : -1;
    }

    /// <summary>
    /// 完成: the colour effects go out and the finished state shows
    /// </summary>
    public void SetCompleteState()
    {
        isComplete = true;
        for (int i = 0; i < ColorCount(); i++)
        {
            GameObject eff = GetColorEffect(i);
            if (eff != null)
            {
                eff.SetActive(false);
            }
        }
        indexNow = -1;
        if (faGuang != null)
        {
            faGuang.SetActive(false);
        }
        if (complete != null)
        {
            complete.SetActive(true);
        }
    }

    /// <summary>
    /// 播放发光 (restarts it when it is still showing)
    /// </summary>
    public void PlayFaGuang()
    {
        if (faGuang == null)
        {
            return;
        }
        StopAllCoroutines();
        faGuang.SetActive(false);
        faGuang.SetActive(true);
        if (gameObject.activeInHierarchy)
        {
            StartCoroutine(HideFaGuang());
        }
    }

    IEnumerator HideFaGuang()
    {
        yield return new WaitForSeconds(faGuangTime);
        faGuang.SetActive(false);
    }

    int ColorCount()
    {
        if (colorEffects != null && colorEffects.Length > 0)
        {
            return colorEffects.Length;
        }
        return indexNow + 1;
    }

    GameObject GetColorEffect(int index)
    {
        if (colorEffects != null && colorEffects.Length > 0)
        {
            return index < colorEffects.Length ? colorEffects[index] : null;
        }
        Transform child = transform.Find("Effect" + index);
        return child != null ? child.gameObject : null;
    }
}
