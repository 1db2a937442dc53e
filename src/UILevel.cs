/*
 * Level selection page. Refresh hands this page to each mode button and selects the mode kept in
 * DynamicData. A chosen level is stored as SelectLevel and passed to every level button. Other
 * buttons open the daily, lottery and unlock pages, and back opens the exit page.
 */
using UnityEngine;
using Zombie3D;

/// <summary>
/// 关卡选择界面：模式按钮、各模式的面板和关卡按钮
/// </summary>
public class UILevel : BaseUI
{
    /// <summary>
    /// 悬赏任务冷却时间（秒）
    /// </summary>
    public const float RewardColdDown = 180f;

    public ModeSelect[] allModes;

    /// <summary>
    /// 各模式的面板，按GameMode的值排列
    /// </summary>
    public GameObject[] modePages;

    public LevelBtn[] allLevelBtns;

    public override void RefreshPage(params int[] param)
    {
        foreach (ModeSelect mode in allModes)
        {
            mode.Init(this);
        }
        OnModePressed((int)Singleton<DynamicData>.Instance.gameMode);
    }

    /// <summary>
    /// 模式按钮：选中这个模式，其余的取消选中
    /// </summary>
    public void OnModePressed(int mode)
    {
        foreach (ModeSelect item in allModes)
        {
            // Each button gets true only when its mode equals the pressed value, so one button is
            // selected when the modes differ.
            item.DoSelect((int)item.mode == mode);
        }
    }

    public void SetPageShow(GameMode mode)
    {
        for (int i = 0; i < modePages.Length; i++)
        {
            // Example: mode value 1 activates modePages[1] and hides every other page.
            modePages[i].SetActive(i == (int)mode);
        }
    }

    public void ShowModelUnlock(int mode)
    {
        Singleton<UIMgr>.Instance.ShowUI(UIPage.UIUnlockModel, new int[] { mode });
    }

    public void OnLevelPressed(int id)
    {
        Singleton<DynamicData>.Instance.SelectLevel = id;
        foreach (LevelBtn btn in allLevelBtns)
        {
            btn.OnSelectLevel(id);
        }
    }

    /// <summary>
    /// 每日任务按钮
    /// </summary>
    public void OnDailyPressed()
    {
        Singleton<UIMgr>.Instance.ShowUI(UIPage.UIDaily);
    }

    /// <summary>
    /// 抽奖按钮
    /// </summary>
    public void OnLotteryPressed()
    {
        Singleton<UIMgr>.Instance.ShowUI(UIPage.UILottery);
    }

    /// <summary>
    /// 上次悬赏任务（"rewardtimespan"）超过冷却时间，或从没开始过
    /// </summary>
    public bool GetIsRewardModeReady()
    {
        // Example: a start 200 s ago gives 200 >= 180, so it is ready; a start 60 s ago is not.
        return Singleton<TimeMgr>.Instance.GetTimeSpan("rewardtimespan") >= RewardColdDown;
    }

    public override void OnKeyBackPressed()
    {
        Singleton<UIMgr>.Instance.ShowUI(UIPage.UIExit);
    }
}
