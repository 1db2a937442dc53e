/*
 * Drives the lottery button: on each TimeMgr tick it shows the red dot while free draws remain.
 * Otherwise it hides the dot and shows an mm:ss countdown. Awake registers the tick callback and
 * the draw-count event, and OnDestroy removes both. The context-menu entries start draws with
 * fixed arguments.
 */
using UnityEngine;
using UnityEngine.UI;

public class LotteryBtn : MonoBehaviour {
    /// <summary>
    /// 时间文本
    /// </summary>
    public Text time;

    public GameObject redPoint;

    private void Awake()
    {
        // SetLotteryTimeOnTick then runs on every TimeMgr tick until OnDestroy removes it.
        Singleton<TimeMgr>.Instance.RegisterTimeTick(SetLotteryTimeOnTick);

        Singleton<TimeMgr>.Instance.OnRefreshLotteryTimes += RefreshPoint;
    }

    public void RefreshPoint()
    {
        redPoint.SetActive(Singleton<TimeMgr>.Instance.LotteryTimes > 0);
    }

    /// <summary>
    /// 距离下次免费抽奖还有多久（冷却时间）
    /// </summary>
    private void SetLotteryTimeOnTick()
    {
        float lotteryColdDown = Singleton<TimeMgr>.Instance.LotteryColdDown;
        // Wraps the cooldown into 0–179 seconds; for example 245 becomes 65, which is shown below
        // as 01:05.
        lotteryColdDown = lotteryColdDown % (3 * 60);

        redPoint.SetActive(Singleton<TimeMgr>.Instance.LotteryTimes > 0);

        if (Singleton<TimeMgr>.Instance.LotteryTimes > 0)
        {
            time.gameObject.SetActive(false);
        }
        else
        {
            time.gameObject.SetActive(true);
            string lotteryColdDownString = string.Empty;

            // The cast drops the fraction first, so 65.9 gives minute 1 and second 5.
            int minute = (int)lotteryColdDown / 60;
            int second = (int)lotteryColdDown % 60;

            lotteryColdDownString += string.Format("{0:D2}", minute);
            lotteryColdDownString += ":" + string.Format("{0:D2}", second);

            time.text = lotteryColdDownString;
        }
    }

    public void TestBtn(int index)
    {
        Singleton<TimeMgr>.Instance.DoLottery(0);
    }

    [ContextMenu("test0")]
    void test0()
    {
        Singleton<TimeMgr>.Instance.DoLottery(0);
    }

    [ContextMenu("test1")]
    void test1()
    {
        Singleton<TimeMgr>.Instance.DoLottery(1);
    }
    [ContextMenu("test2")]
    void test2()
    {
        Singleton<TimeMgr>.Instance.DoLottery(2);
    }

    public void OnDestroy()
    {
        // The Unity object test skips unregistering when the TimeMgr instance is null or
        // destroyed.
        if(Singleton<TimeMgr>.Instance)
        {
            Singleton<TimeMgr>.Instance.RemoveTimeTick(SetLotteryTimeOnTick);
            Singleton<TimeMgr>.Instance.OnRefreshLotteryTimes -= RefreshPoint;
        }
    }
}
