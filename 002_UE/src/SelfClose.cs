using UnityEngine;

/// <summary>
/// 显示一段时间后自己关闭 (e.g. the exchange effect): each time the object is shown it hides itself
/// again after Time seconds
/// </summary>
public class SelfClose : MonoBehaviour
{
    //显示的时间
    public float Time = 1f;
    private float passTime;

    void OnEnable()
    {
        passTime = 0;
    }

    void Update()
    {
        passTime += UnityEngine.Time.deltaTime;
        if (passTime >= Time)
        {
            gameObject.SetActive(false);
        }
    }
}
