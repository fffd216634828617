using UnityEngine;

/// <summary>
/// 定时销毁自己: the GameObject is destroyed once destoryTime seconds (scaled time) have passed
/// </summary>
public class SelfDestroy : MonoBehaviour
{
    public float destoryTime;
    private float passTime;
    private bool isCounting;

    public SelfDestroy SetDestoryTime(float time)
    {
        destoryTime = time;
        passTime = 0;
        isCounting = true;
        return this;
    }

    void Update()
    {
        if (!isCounting)
        {
            return;
        }
        passTime += Time.deltaTime;
        if (passTime >= destoryTime)
        {
            isCounting = false;
            Destroy(gameObject);
        }
    }
}
