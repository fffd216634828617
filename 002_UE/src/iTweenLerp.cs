using UnityEngine;

/// <summary>
/// iTween 的缓动公式 (摄像机缩放用)
/// </summary>
public static class iTweenLerp
{
    /// <summary>
    /// 线性: value 0 gives start, 1 gives end (value is clamped to 0..1)
    /// </summary>
    public static float linear(float start, float end, float value)
    {
        return Mathf.Lerp(start, end, value);
    }
}
