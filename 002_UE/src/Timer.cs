using UnityEngine;
using UnityEngine.Events;

/// <summary>
/// 计时器: a component on its own GameObject that counts in Update.
/// startTiming(time, onComplete, onUpdate, isIgnoreTimeScale, isRepeat, isDestroy):
///  - isIgnoreTimeScale: count real time (keeps running while Time.timeScale is 0); default scaled time
///  - isRepeat: start again after each completion instead of ending
///  - isDestroy: destroy the GameObject when the timer ends or destory() is called; without it the
///    timer stays and reStartTimer() runs it again (MainControl's prompt timer)
/// onUpdate gets the elapsed fraction (0..1) every frame while counting.
/// </summary>
public class Timer : MonoBehaviour
{
    //计时是否结束 (a paused timer that has ended does not continue until this is cleared)
    public bool isEnd;

    private UnityAction onCompleted;
    private UnityAction<float> updateEvent;
    //计时时间
    private float timeTarget;
    //已经计时的时间
    private float timeNow;
    //是否正在计时
    private bool isTiming;
    private bool isIgnoreTimeScale;
    private bool isRepeat;
    private bool isDestory = true;
    //每次 (重新) 开始加一, so a callback that restarts the timer is not ended right after
    private int startCount;

    /// <summary>
    /// 创建一个计时器 (a new GameObject of that name in the current scene)
    /// </summary>
    public static Timer createTimer(string gobjName = "Timer")
    {
        GameObject g = new GameObject(gobjName);
        return g.AddComponent<Timer>();
    }

    /// <summary>
    /// 开始计时
    /// </summary>
    public void startTiming(float time, UnityAction onCompleted_, UnityAction<float> update = null,
        bool isIgnoreTimeScale_ = false, bool isRepeat_ = false, bool isDestory_ = true)
    {
        timeTarget = time;
        onCompleted = onCompleted_;
        updateEvent = update;
        isIgnoreTimeScale = isIgnoreTimeScale_;
        isRepeat = isRepeat_;
        isDestory = isDestory_;
        reStartTimer();
    }

    void Update()
    {
        if (!isTiming)
        {
            return;
        }
        timeNow += isIgnoreTimeScale ? Time.unscaledDeltaTime : Time.deltaTime;
        int started = startCount;
        if (updateEvent != null)
        {
            updateEvent(GetProgress());
        }
        if (started != startCount || !isTiming || timeNow < timeTarget)
        {
            return;
        }
        if (onCompleted != null)
        {
            onCompleted();
        }
        if (started != startCount || !isTiming)
        {
            // restarted, paused or ended by the callback
            return;
        }
        if (isRepeat)
        {
            timeNow = timeTarget > 0 ? timeNow - timeTarget : 0;
        }
        else
        {
            destory();
        }
    }

    //已经过去的比例
    float GetProgress()
    {
        return timeTarget > 0 ? Mathf.Clamp01(timeNow / timeTarget) : 1f;
    }

    /// <summary>
    /// 暂停
    /// </summary>
    public void pauseTimer()
    {
        if (isEnd)
        {
            return;
        }
        isTiming = false;
    }

    /// <summary>
    /// 继续 (nothing once the timer has ended)
    /// </summary>
    public void connitueTimer()
    {
        if (isEnd)
        {
            return;
        }
        isTiming = true;
    }

    /// <summary>
    /// 从零重新计时
    /// </summary>
    public void reStartTimer()
    {
        startCount++;
        timeNow = 0;
        isEnd = false;
        isTiming = true;
    }

    /// <summary>
    /// 改变计时的总时间 (e.g. more time bought on a timed level)
    /// </summary>
    public void changeTargetTime(float time)
    {
        timeTarget += time;
    }

    /// <summary>
    /// 结束计时; the GameObject is destroyed unless the timer was started with isDestory false
    /// </summary>
    public void destory()
    {
        isTiming = false;
        isEnd = true;
        if (isDestory)
        {
            Destroy(gameObject);
        }
    }
}
