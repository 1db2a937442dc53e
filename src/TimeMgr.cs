/*
 * Keeps one cooldown per lottery egg as the moment the egg was last used, stored in PlayerPrefs as
 * DateTime ticks so cooldowns survive restarts. Init starts a one-second loop once. Each tick
 * recounts the free draws, raises OnRefreshLotteryTimes if the count changed, and then runs the
 * registered tick callbacks. DoLottery stamps an egg and recounts at once.
 */
using System.Collections;
using UnityEngine;

/// <summary>
/// 计时管理：三个扭蛋各有一次免费抽奖，用掉后冷却180秒；每秒调用一次注册的回调。
/// 时间点按系统时间存进PlayerPrefs，重启游戏后冷却照样计算。
/// </summary>
public class TimeMgr : Singleton<TimeMgr>
{
    /// <summary>
    /// 免费抽奖冷却时间（秒）
    /// </summary>
    public const float LotteryCD = 180f;

    /// <summary>
    /// 扭蛋个数
    /// </summary>
    public const int LotteryNum = 3;

    /// <summary>
    /// Egg i is stored under this key with i appended, for i from 0 to 2.
    /// </summary>
    protected const string LotteryKey = "LotteryTimeRecorder";

    public event NoneParamDelegate OnRefreshLotteryTimes;

    protected NoneParamDelegate onTimeTick;

    protected int lastLotteryTimes = LotteryNum;

    protected bool isTicking;

    public void Init()
    {
        // Taking the current count here means draws that are already free do not raise the event
        // on the first tick.
        lastLotteryTimes = LotteryTimes;
        // The flag keeps repeated Init calls from starting a second loop.
        if (!isTicking)
        {
            isTicking = true;
            StartCoroutine(DoTimeTick());
        }
    }

    public void RegisterTimeTick(NoneParamDelegate cb)
    {
        onTimeTick += cb;
    }

    public void RemoveTimeTick(NoneParamDelegate cb)
    {
        onTimeTick -= cb;
    }

    /// <summary>
    /// 0：免费抽奖可用；1：冷却中
    /// </summary>
    public int GetLotteryState(int index)
    {
        // An egg that was never used gets float.MaxValue and so counts as free.
        return GetTimeSpan(LotteryKey + index) >= LotteryCD ? 0 : 1;
    }

    /// <summary>
    /// 可用的免费抽奖次数
    /// </summary>
    public int LotteryTimes
    {
        get
        {
            int times = 0;
            for (int i = 0; i < LotteryNum; i++)
            {
                if (GetLotteryState(i) == 0)
                {
                    times++;
                }
            }
            return times;
        }
    }

    /// <summary>
    /// 距离下一次免费抽奖的秒数，没有冷却中的扭蛋时为0
    /// </summary>
    public float LotteryColdDown
    {
        get
        {
            float coldDown = 0;
            for (int i = 0; i < LotteryNum; i++)
            {
                // Example: eggs used 30 s and 100 s ago and one never used give 150, 80 and a
                // negative value, so 80 is returned.
                float left = LotteryCD - GetTimeSpan(LotteryKey + i);
                if (left > 0 && (coldDown == 0 || left < coldDown))
                {
                    coldDown = left;
                }
            }
            return coldDown;
        }
    }

    /// <summary>
    /// 用掉第index个扭蛋的免费抽奖
    /// </summary>
    public void DoLottery(int index)
    {
        SaveTimeRecorder(LotteryKey + index);
        CheckLotteryTimes();
    }

    public void SaveTimeRecorder(string key)
    {
        PlayerPrefs.SetString(key, System.DateTime.Now.Ticks.ToString());
        PlayerPrefs.Save();
    }

    /// <summary>
    /// 距离key保存的时间点过了多少秒；从没保存过时为float.MaxValue
    /// </summary>
    public float GetTimeSpan(string key)
    {
        long ticks;
        if (!long.TryParse(PlayerPrefs.GetString(key, string.Empty), out ticks))
        {
            return float.MaxValue;
        }
        // If the clock is now earlier than the saved time, the span is negative, so that egg reads
        // as cooling down.
        return (float)(System.DateTime.Now - new System.DateTime(ticks)).TotalSeconds;
    }

    protected void CheckLotteryTimes()
    {
        int times = LotteryTimes;
        if (times != lastLotteryTimes)
        {
            lastLotteryTimes = times;
            if (OnRefreshLotteryTimes != null)
            {
                OnRefreshLotteryTimes();
            }
        }
    }

    IEnumerator DoTimeTick()
    {
        while (true)
        {
            // WaitForSeconds follows scaled game time, so ticks slow down or stop with
            // Time.timeScale.
            yield return new WaitForSeconds(1);
            CheckLotteryTimes();
            if (onTimeTick != null)
            {
                onTimeTick();
            }
        }
    }
}
