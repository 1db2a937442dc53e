/*
 * Tracks today's count for each of twelve daily tasks. A task whose count reaches its target adds
 * its energy, and three boxes open at energy thresholds. Counts and box claims go to PlayerPrefs
 * with SignManager.Today, so loading on another day starts over. AddDailyTaskNum, SetDailyBoxGot
 * and the load each end in Refresh, which tells RefreshDayMissionBtn whether any unclaimed box is
 * ready.
 */
using UnityEngine;

/// <summary>
/// 每日任务：每个任务的当日次数，完成的任务累计活跃度，活跃度达到宝箱门槛即可领取
/// </summary>
public class DailyTaskMgr : Singleton<DailyTaskMgr>
{
    //每个任务的活跃度，按 DailyTask 的顺序
    public int[] DailyEnegery = new int[] { 20, 20, 20, 20, 10, 10, 10, 10, 10, 20, 20, 10 };
    //每个任务的目标次数
    public int[] DailyMaxNum = new int[] { 3, 1, 1, 1, 1, 1, 2000, 20, 3, 100, 20, 1 };

    //宝箱的活跃度门槛与奖励
    public int[] BoxEnegery = new int[] { 30, 60, 100 };
    public int[] BoxCash = new int[] { 500, 1000, 2000 };
    public int[] BoxDia = new int[] { 2, 5, 10 };

    public BoolParamDelagate RefreshDayMissionBtn;

    /// <summary>
    /// Indexed by the DailyTask value, in step with DailyEnegery and DailyMaxNum.
    /// </summary>
    protected int[] taskNum = new int[12];
    protected bool[] boxGot = new bool[3];

    public int GetDailyTaskNum(DailyTask task)
    {
        return taskNum[(int)task];
    }

    public void AddDailyTaskNum(DailyTask task, int num, bool save)
    {
        // Counts are not capped at the target, and a task's energy is counted once however far
        // past the target it goes.
        taskNum[(int)task] += num;
        if (save)
        {
            SaveDailyTaskRecorder();
        }
        Refresh();
    }

    /// <summary>
    /// Sum of the energy of every task whose count reached its max.
    /// </summary>
    public int GetEnegery()
    {
        // Example: counts that reach the targets of tasks 0 and 4 give 20 + 10 = 30, which is
        // enough for box 0 but not for box 1.
        int enegery = 0;
        for (int i = 0; i < taskNum.Length; i++)
        {
            if (taskNum[i] >= DailyMaxNum[i])
            {
                enegery += DailyEnegery[i];
            }
        }
        return enegery;
    }

    public bool GetBoxIsReady(int index)
    {
        return GetEnegery() >= BoxEnegery[index];
    }

    public bool GetDailyBoxGot(int index)
    {
        return boxGot[index];
    }

    public void SetDailyBoxGot(int index)
    {
        // Only memory changes here; the claim reaches PlayerPrefs on the next
        // SaveDailyTaskRecorder.
        boxGot[index] = true;
        Refresh();
    }

    public bool GetHasReadyBox()
    {
        for (int i = 0; i < boxGot.Length; i++)
        {
            if (!boxGot[i] && GetBoxIsReady(i))
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// A record saved on another day is dropped, so each day starts from zero.
    /// </summary>
    public void LoadDailyTaskRecorder()
    {
        // A missing day key reads as 0, which never equals a date, so a first run also starts from
        // zero.
        bool today = PlayerPrefs.GetInt("DailyTaskDay") == SignManager.Today;
        for (int i = 0; i < taskNum.Length; i++)
        {
            taskNum[i] = today ? PlayerPrefs.GetInt("DailyTask" + i) : 0;
        }
        for (int i = 0; i < boxGot.Length; i++)
        {
            boxGot[i] = today && PlayerPrefs.GetInt("DailyBox" + i) == 1;
        }
        Refresh();
    }

    public void SaveDailyTaskRecorder()
    {
        PlayerPrefs.SetInt("DailyTaskDay", SignManager.Today);
        for (int i = 0; i < taskNum.Length; i++)
        {
            PlayerPrefs.SetInt("DailyTask" + i, taskNum[i]);
        }
        for (int i = 0; i < boxGot.Length; i++)
        {
            PlayerPrefs.SetInt("DailyBox" + i, boxGot[i] ? 1 : 0);
        }
        PlayerPrefs.Save();
    }

    protected void Refresh()
    {
        if (RefreshDayMissionBtn != null)
        {
            RefreshDayMissionBtn(GetHasReadyBox());
        }
    }
}
