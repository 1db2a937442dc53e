/*
 * Checks the daily-task page and its boxes, the lottery and its timer button, mode and level
 * selection, the reward-mode cooldown and scroll snapping. Facts prepare pages through GameTest
 * helpers, open them from UILevel the way a player would, and advance engine time with
 * EngineHost.Run so timed animations finish. Ago backdates the stored timestamps of the
 * singletons, so cooldowns can expire without waiting.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;
using Zombie3D;
using Object = UnityEngine.Object;

public class DailyTests : GameTest
{
    static GameState State { get { return GameApp.GetInstance().GetGameState(); } }

    /// <summary>
    /// Stores DateTime.Now minus s seconds as a ticks string under key. For example, Ago(key, 181)
    /// puts the saved time just past a 180-second cooldown.
    /// </summary>
    static void Ago(string key, int s)
    {
        PlayerPrefs.SetString(key, DateTime.Now.AddSeconds(-s).Ticks.ToString());
    }

    /// <summary>
    /// Opens UILevel, the page whose Daily and Lottery buttons open the pages under test.
    /// </summary>
    UILevel Level()
    {
        Page<UILevel>(UIPage.UILevel, 0);
        return (UILevel)uiMgr.ShowUI(UIPage.UILevel);
    }

    [Fact]
    public void DailyRowsAndGo()
    {
        UIDaily d = Page<UIDaily>(UIPage.UIDaily);
        // The page has no boxes. Row 0 gets a custom name and description, and rows 1 and 2 are
        // retargeted to the reward-level and kill tasks.
        d.allBoxes = new DailyBoxInfo[0];
        d.allItems[0]._taskName = "N";
        d.allItems[0]._taskDesc = "D";
        d.allItems[1].type = DailyTask.REWARD_LEVEL;
        d.allItems[2].type = DailyTask.KILL_ZOMBIE;
        DailyTaskMgr t = Singleton<DailyTaskMgr>.Instance;
        // Adding 9 normal-level runs makes row 0 show max/max with its energy, name and
        // description, marked complete and without a Go button.
        t.AddDailyTaskNum(DailyTask.NORMAL_LEVEL, 9, false);
        t.AddDailyTaskNum(DailyTask.KILL_ZOMBIE, 1, false);
        Level().OnDailyPressed();
        UIDaily ui = (UIDaily)uiMgr.GetUI(UIPage.UIDaily);
        DailyItemInfo[] r = ui.allItems;
        int max = t.DailyMaxNum[0];
        Assert.Equal("+" + t.DailyEnegery[0] + " N D " + max + "/" + max, r[0].enegeryNum.text + " " + r[0].taskName.text + " " + r[0].taskDesc.text + " " + r[0].numOfTimes.text);
        Assert.True(r[0].complete.activeSelf && !r[0].btnGo.gameObject.activeSelf);
        // The kill row reads its limit from DailyMaxNum[9]. With 1 done, it shows neither the
        // complete mark nor Go.
        Assert.Equal("1/" + t.DailyMaxNum[9], r[2].numOfTimes.text);
        Assert.False(r[2].complete.activeSelf || r[2].btnGo.gameObject.activeSelf);
        Assert.True(r[1].btnGo.gameObject.activeSelf);
        // Go on the reward-level row opens a tip whose text contains "CAREER 3".
        r[1].OnGoPressed();
        Assert.Contains("CAREER 3", Object.FindObjectOfType<UIShowTip>().tipMsg.text);
        // Go on the normal-level row loads the loading scene, which targets the scene built from
        // the highest level's scene suffix.
        r[0].OnGoPressed();
        EngineHost.Run(2);
        Assert.Equal("loading", SceneManager.GetActiveScene().name);
        Assert.Equal("Zombie3D_1_" + State.GetLevelData(State.GetMaxLevelID()).sceneSuffix, Singleton<DynamicData>.Instance.targetScene);
    }

    [Fact]
    public void DailyBoxAndRedDot()
    {
        UIDaily d = Page<UIDaily>(UIPage.UIDaily);
        d.allItems = new DailyItemInfo[0];
        // Only the first box is kept and no rows, so only the box and the red dot react.
        d.allBoxes = new[] { d.allBoxes[0] };
        Fill<DayMissionPointLogic>(Child(d.gameObject, "dot"));
        UIDaily ui = (UIDaily)uiMgr.ShowUI(UIPage.UIDaily);
        DayMissionPointLogic dot = ui.GetComponentInChildren<DayMissionPointLogic>();
        DailyBoxInfo box = ui.allBoxes[0];
        DailyTaskMgr t = Singleton<DailyTaskMgr>.Instance;
        Assert.False(dot.redPoint.activeSelf || box.boxRed.gameObject.activeSelf);
        // Pointer down shows the pressed state. Pointer up clears it.
        box.pressed.SetActive(false);
        box.OnPointerDown(null);
        Assert.True(box.pressed.activeSelf);
        box.OnPointerUp(null);
        // Fills each task to its maximum, in enum order, until box 0 is ready.
        for (int i = 0; !t.GetBoxIsReady(0); i++) t.AddDailyTaskNum((DailyTask)i, t.DailyMaxNum[i], true);
        // The red dot updates through the callback at once. The box's own red mark needs
        // RefreshPage.
        Assert.True(dot.redPoint.activeSelf);
        ui.RefreshPage();
        Assert.True(box.boxRed.gameObject.activeSelf);
        int cash = State.Cash, dia = State.Diamond;
        // Pressing twice pays once: cash rises by BoxCash[0] and diamonds by BoxDia[0].
        box.DoPressed();
        box.DoPressed();
        Assert.Equal(cash + t.BoxCash[0], State.Cash);
        Assert.Equal(dia + t.BoxDia[0], State.Diamond);
        Assert.NotNull(uiMgr.GetUI(UIPage.UIGetReward));
        Assert.False(box.boxRed.gameObject.activeSelf);
        Assert.Equal(t.GetHasReadyBox(), dot.redPoint.activeSelf);
        // Destroying the dot clears the manager's RefreshDayMissionBtn callback.
        Object.DestroyImmediate(dot.gameObject);
        Assert.Null(t.RefreshDayMissionBtn);
    }

    [Fact]
    public void LotterySpins()
    {
        UILottery l = Page<UILottery>(UIPage.UILottery);
        l.on = new Sprite();
        l.off = new Sprite();
        // Two lights are enough to watch them alternate.
        l.allLights = new List<Image> { Fill<Image>(Child(l.gameObject, "a")), Fill<Image>(Child(l.gameObject, "b")) };
        for (int i = 0; i < 3; i++)
        {
            foreach (GameObject[] b in new[] { l.freeBtn, l.diaBtn, l.adBtn }) b[i].AddComponent<Button>();
            LotteryItem it = l.allLotteryItems[i];
            it.ui = l;
            it.index = i;
            // One probability entry per item, and 11 reward cells each 127 high, stacked downward
            // from y = 254 (Item0) to y = -1016 (Item10).
            it.probability = new int[] { 99 };
            it.allRewards = new List<RectTransform>();
            for (int k = 0; k < 11; k++)
            {
                LotteryItemInfo info = Fill<LotteryItemInfo>(Child(it.gameObject, "Item" + k));
                info.num = k;
                RectTransform rt = info.GetComponent<RectTransform>();
                rt.sizeDelta = new Vector2(0, 127);
                rt.anchoredPosition = new Vector2(0, 127 * (2 - k));
                it.allRewards.Add(rt);
            }
        }
        Level().OnLotteryPressed();
        UILottery ui = (UILottery)uiMgr.GetUI(UIPage.UILottery);
        State.lotteryTimes = 39;
        int cash = State.Cash;
        // A free draw on item 0 swaps that item's button to the diamond draw, counts one lottery
        // daily task and locks the back button while it spins.
        ui.OnLotteryItemPressed(0);
        Assert.True(ui.diaBtn[0].activeSelf && !ui.freeBtn[0].activeSelf);
        Assert.Equal(1, Singleton<DailyTaskMgr>.Instance.GetDailyTaskNum(DailyTask.LOTTERY));
        Assert.False(ui.btnBack.interactable);
        // After 0.6 seconds light 0 is on. After another 0.5 seconds it is off and light 1 is on.
        EngineHost.Run(0.6f);
        Assert.Same(ui.on, ui.allLights[0].sprite);
        EngineHost.Run(0.5f);
        Assert.Same(ui.off, ui.allLights[0].sprite);
        Assert.Same(ui.on, ui.allLights[1].sprite);
        // No cash is paid while the spin runs.
        EngineHost.Run(1.5f);
        Assert.Equal(cash, State.Cash);
        // When the spin has settled, entry 2 of the reel is Item10. Its num, 10, is paid as cash
        // and shown in a tip, and back is unlocked again.
        EngineHost.Run(3);
        Assert.Equal("Item10", ui.allLotteryItems[0].allRewards[2].name);
        Assert.Equal(cash + 10, State.Cash);
        Assert.Equal("10", Object.FindObjectOfType<UIShowTip>().num.text);
        Assert.True(ui.btnBack.interactable);
        // Diamonds are set to 2 before the first diamond draw, which raises lotteryTimes from 39
        // to 40.
        State.Alert_diamond(2 - State.Diamond);
        ui.OnDiaPressed(1);
        Assert.Equal(40, State.lotteryTimes);
        State.Alert_diamond(1);
        ui.allLotteryItems[1].probability = new int[] { -1, 99 };
        // After one more diamond, a second diamond draw and an ad draw, diamonds end at 0 and
        // lotteryTimes at 42.
        ui.OnDiaPressed(1);
        ui.OnAdPressed(2);
        Assert.Equal(0, State.Diamond);
        Assert.Equal(42, State.lotteryTimes);
        cash = State.Cash;
        // Back pressed while these spins run pays out their result at once: cash rises by 1.
        ui.OnKeyBackPressed();
        Assert.Equal(cash + 1, State.Cash);
    }

    [Fact]
    public void LotteryBtnFollowsTimer()
    {
        TimeMgr t = Singleton<TimeMgr>.Instance;
        t.Init();
        LotteryBtn b = Fill<LotteryBtn>(new GameObject("lb"));
        // With all three free draws used, the red point is off and the countdown text starts
        // "02:5".
        for (int i = 0; i < 3; i++) t.DoLottery(i);
        Assert.False(b.redPoint.activeSelf);
        EngineHost.Run(1.1f);
        Assert.StartsWith("02:5", b.time.text);
        // Backdating slot 1 by 200 seconds frees it: after a frame the red point shows and the
        // time text hides.
        Ago("LotteryTimeRecorder1", 200);
        EngineHost.Run(1);
        Assert.True(b.redPoint.activeSelf);
        Assert.False(b.time.gameObject.activeSelf);
    }

    [Fact]
    public void LotteryFreeDrawCoolsDown()
    {
        TimeMgr t = Singleton<TimeMgr>.Instance;
        Assert.Equal(3, t.LotteryTimes);
        t.DoLottery(1);
        // Drawing slot 1 marks only that slot as used, leaves 2 free draws and starts a cooldown
        // of about 180 seconds.
        Assert.Equal(new[] { 0, 1, 2 }, new[] { t.GetLotteryState(0), t.GetLotteryState(1), t.LotteryTimes });
        Assert.InRange(t.LotteryColdDown, 179f, 180f);
        // Backdated 181 seconds, the slot is free again and the cooldown reads 0.
        Ago("LotteryTimeRecorder1", 181);
        Assert.Equal(0, t.GetLotteryState(1));
        Assert.Equal(0f, t.LotteryColdDown);
    }

    [Fact]
    public void ModesSelectAndUnlockOnce()
    {
        UILevel l = Page<UILevel>(UIPage.UILevel, 4);
        for (int i = 0; i < 4; i++)
        {
            // Entries 0 to 3 get modes 0 to 3 with their NEW marks cleared, so a mark that shows
            // must have been set by the page.
            l.allModes[i].mode = (GameMode)i;
            l.allModes[i].imageNew.SetActive(false);
        }
        ModeUnlockLogic u = Fill<ModeUnlockLogic>(Child(l.gameObject, "u"));
        u.mode = GameMode.ENDLESS;
        u.imageNew.SetActive(false);
        Page<UIUnlockModel>(UIPage.UIUnlockModel);
        // These flags mark modes as newly unlocked.
        PlayerPrefs.SetInt("DEFEND", 1);
        PlayerPrefs.SetInt("ENDLESS", 1);
        UILevel ui = (UILevel)uiMgr.ShowUI(UIPage.UILevel);
        ModeSelect[] m = ui.allModes;
        // Opening the page shows NEW on entry 2 and on the endless unlock logic. It clears both
        // flags to 0 and opens the unlock dialog with the defense text and modelIcon[1].
        Assert.True(m[2].imageNew.activeSelf && ui.GetComponentInChildren<ModeUnlockLogic>().imageNew.activeSelf);
        Assert.False(m[1].imageNew.activeSelf || m[3].imageNew.activeSelf);
        Assert.Equal(0, PlayerPrefs.GetInt("DEFEND") + PlayerPrefs.GetInt("ENDLESS"));
        UIUnlockModel un = (UIUnlockModel)uiMgr.GetUI(UIPage.UIUnlockModel);
        Assert.Equal("DEFENSE  UNLOCK", un.centerTxt.text);
        Assert.Same(ResourceConfigScript.Instance.modelIcon[1], un.iconImage.sprite);
        EngineHost.Run(0.5f);
        // Selecting DEFEND stores it as the game mode. Entry 2's page, circle, arrow and select
        // sprite turn on and it scales to 1.5, while entry 0 drops to 1.2.
        ui.OnModePressed((int)GameMode.DEFEND);
        EngineHost.Run(0.5f);
        Assert.Equal(GameMode.DEFEND, Singleton<DynamicData>.Instance.gameMode);
        Assert.True(ui.modePages[2].activeSelf && m[2].quan.activeSelf && m[2].jiantou[1].activeSelf);
        Assert.False(ui.modePages[0].activeSelf || m[0].quan.activeSelf || m[0].jiantou[1].activeSelf);
        Assert.Same(m[2].select, m[2].btnImage.sprite);
        Assert.Equal(1.5f, m[2].btnImage.transform.localScale.x, 2);
        Assert.Equal(1.2f, m[0].btnImage.transform.localScale.x, 2);
    }

    [Fact]
    public void LevelBtnSelectsAndBackExits()
    {
        UILevel l = Page<UILevel>(UIPage.UILevel, 2);
        foreach (LevelBtn b in l.allLevelBtns) b.uiLevel = l;
        l.allLevelBtns[1].id = 7;
        Page<UIExit>(UIPage.UIExit);
        UILevel ui = (UILevel)uiMgr.ShowUI(UIPage.UILevel);
        // Pressing button 1 stores its id, 7, as the selected level and marks only that button.
        ui.allLevelBtns[1].OnLevelPressed();
        Assert.Equal(7, Singleton<DynamicData>.Instance.SelectLevel);
        Assert.True(ui.allLevelBtns[1].selected.gameObject.activeSelf);
        Assert.False(ui.allLevelBtns[0].selected.gameObject.activeSelf);
        // After 0.6 seconds, Escape on UILevel opens the exit dialog.
        EngineHost.Run(0.6f);
        EngineHost.PressKey(KeyCode.Escape);
        EngineHost.Frame();
        Assert.NotNull(uiMgr.GetUI(UIPage.UIExit));
    }

    [Fact]
    public void RewardModeCoolsDown()
    {
        Page<UILevel>(UIPage.UILevel, 0);
        UILevel ui = (UILevel)uiMgr.ShowUI(UIPage.UILevel);
        Assert.True(ui.GetIsRewardModeReady());
        // Saving the timestamp starts the reward-mode cooldown. Backdating it 181 seconds makes
        // the mode ready again.
        Singleton<TimeMgr>.Instance.SaveTimeRecorder("rewardtimespan");
        Assert.False(ui.GetIsRewardModeReady());
        Ago("rewardtimespan", 181);
        Assert.True(ui.GetIsRewardModeReady());
    }

    [Fact]
    public void ScrollBtnDragsAndSnaps()
    {
        ScrollLogic s = Fill<ScrollLogic>(new GameObject("s"));
        s.cellWidth = 100;
        for (int i = 0; i < 3; i++) Child(s.content.gameObject, "c" + i);
        ScrollBtn b = new GameObject("b").AddComponent<ScrollBtn>();
        b.logic = s;
        // Dragging with delta -130 moves the content by exactly -130.
        PointerEventData p = new PointerEventData(null) { delta = new Vector2(-130, 0) };
        b.OnPointerDown(p);
        b.OnBeginDrag(p);
        b.OnDrag(p);
        Assert.Equal(-130f, s.content.anchoredPosition.x);
        b.OnEndDrag(p);
        b.OnPointerUp(p);
        // After release, the content eases to the nearest multiple of cellWidth: -130 is closer to
        // -100 than to -200.
        EngineHost.Run(1);
        Assert.Equal(-100f, s.content.anchoredPosition.x);
    }
}
