using UnityEngine;
using UnityEngine.Events;

/// <summary>
/// 体力计时: below the maximum, one energy comes back every 30 minutes (the same rule the server uses in
/// PlayerDataUtil.CompensationEnergy), counted from the local energy timestamp (PlayerDataUtil "_TimeStamp",
/// cleared when energy is full) so time spent offline counts too. StartInfiniteEnergy gives unlimited energy
/// for a number of seconds, saved as infKeyTime (seconds) from curTimeKey (start, ms); both travel in the
/// uploaded task data (MessageSend). Each second timerEvnet gets the countdown text ("mm:ss"); onFullEnergy
/// fires when energy reaches the maximum.
/// </summary>
public class EnergyInfo : MonoBehaviour
{
    //无限体力开始的时间 (PlayerDataUtil.GetNowTime, ms)
    public const string curTimeKey = "EnergyInfiniteStartTime_";
    //无限体力的时长 (秒)
    public const string infKeyTime = "EnergyInfiniteSeconds_";
    //回复一点体力的时间 (ms)
    private const long RecoverMilliseconds = 1800000L;

    private static EnergyInfo _instance;

    /// <summary>
    /// 体力计时器; made (and kept across scenes) on first use when no scene holds one
    /// </summary>
    public static EnergyInfo instance
    {
        get
        {
            if (_instance == null)
            {
                new GameObject("EnergyInfo").AddComponent<EnergyInfo>();
            }
            return _instance;
        }
    }

    //倒计时文字
    public UE.UnityEvent<string> timerEvnet = new UE.UnityEvent<string>();
    //体力回满
    public UnityEvent onFullEnergy = new UnityEvent();

    private float tick = 1f;
    private bool wasFull;
    private bool wasInfinite;

    void Awake()
    {
        if (_instance != null && _instance != this)
        {
            Destroy(gameObject);
            return;
        }
        _instance = this;
        DontDestroyOnLoad(gameObject);
        wasFull = CommonTools.Enegry >= CommonTools.MaxEnegryNumber;
    }

    void OnDestroy()
    {
        if (_instance == this)
        {
            _instance = null;
        }
    }

    void Update()
    {
        tick += Time.unscaledDeltaTime;
        if (tick < 1f)
        {
            return;
        }
        tick = 0;
        Refresh();
    }

    /// <summary>
    /// 开始无限体力 (adds to the time still left)
    /// </summary>
    public void StartInfiniteEnergy(int seconds)
    {
        long now = PlayerDataUtil.GetNowTime();
        long left = InfiniteLeft(now);
        int total = (int)((left + 999) / 1000) + seconds;
        DataEncryption.Set<long>(curTimeKey, now);
        DataEncryption.Set<int>(infKeyTime, total);
        Refresh();
    }

    //无限体力还剩的时间 (ms)
    private long InfiniteLeft(long now)
    {
        int seconds = DataEncryption.Get<int>(infKeyTime, 0);
        if (seconds <= 0)
        {
            return 0;
        }
        long start = DataEncryption.Get<long>(curTimeKey, now);
        return System.Math.Max(0L, start + seconds * 1000L - now);
    }

    void Refresh()
    {
        long now = PlayerDataUtil.GetNowTime();

        //无限体力
        long infinite = InfiniteLeft(now);
        if (infinite > 0)
        {
            if (!wasInfinite || !CommonTools.IsLifeForEver)
            {
                wasInfinite = true;
                CommonTools.ChangeEnegryForEver(true);
            }
            timerEvnet.Invoke(TimeText(infinite));
            return;
        }
        if (wasInfinite || DataEncryption.Get<int>(infKeyTime, 0) > 0)
        {
            // 无限体力结束: the refill clock runs from now on
            wasInfinite = false;
            DataEncryption.Set<int>(infKeyTime, 0);
            DataEncryption.Set<long>(curTimeKey, now);
            if (!string.IsNullOrEmpty(PlayerDataUtil.GetKeyTimeStamp(string.Empty)))
            {
                PlayerDataUtil.SetKeyTimeStamp(now.ToString());
            }
            CommonTools.ChangeEnegryForEver(false);
        }

        //体力回复
        int energy = CommonTools.Enegry;
        if (energy >= CommonTools.MaxEnegryNumber)
        {
            SetFull();
            return;
        }
        long stamp;
        if (!long.TryParse(PlayerDataUtil.GetKeyTimeStamp(string.Empty), out stamp) || stamp > now)
        {
            stamp = now;
            PlayerDataUtil.SetKeyTimeStamp(stamp.ToString());
        }
        wasFull = false;
        long passed = now - stamp;
        if (passed >= RecoverMilliseconds)
        {
            long gain = passed / RecoverMilliseconds;
            int add = (int)System.Math.Min(gain, (long)(CommonTools.MaxEnegryNumber - energy));
            CommonTools.AddTheCollectionInNum(CommonTools.EnegryInformationKey, add);
            if (energy + add >= CommonTools.MaxEnegryNumber)
            {
                SetFull();
                return;
            }
            stamp += gain * RecoverMilliseconds;
            PlayerDataUtil.SetKeyTimeStamp(stamp.ToString());
            passed = now - stamp;
        }
        timerEvnet.Invoke(TimeText(RecoverMilliseconds - passed));
    }

    //体力已满: the timestamp is cleared (so the server may credit offline time) and onFullEnergy fires once
    void SetFull()
    {
        if (!string.IsNullOrEmpty(PlayerDataUtil.GetKeyTimeStamp(string.Empty)))
        {
            PlayerDataUtil.SetKeyTimeStamp(string.Empty);
        }
        if (!wasFull)
        {
            wasFull = true;
            onFullEnergy.Invoke();
        }
    }

    //"mm:ss", or "h:mm:ss" from one hour up
    private static string TimeText(long milliseconds)
    {
        long seconds = (milliseconds + 999) / 1000;
        long hours = seconds / 3600;
        long minutes = seconds % 3600 / 60;
        long secs = seconds % 60;
        if (hours > 0)
        {
            return hours + ":" + minutes.ToString("00") + ":" + secs.ToString("00");
        }
        return minutes.ToString("00") + ":" + secs.ToString("00");
    }
}
