/*
 * Runs the page manager, the small dialogs and the core GameState rules inside the hosted engine
 * that GameTest provides. Each fact prepares pages with Page<T>, opens them through uiMgr, drives
 * frames, key presses and time through EngineHost, and then checks widgets or GameState values.
 * The expected numbers assume the start balance these facts imply: 1000 cash and 10 diamonds.
 * Facts that save and then rebuild the world read State again afterwards and never keep an older
 * instance.
 */
using LitJson;
using UnityEngine;
using UnityEngine.EventSystems;
using Xunit;
using Zombie3D;

/// <summary>The page manager, the small dialogs, and the game's core rules (money, weapons, gifts, save, sign-in, daily tasks).</summary>
public class CoreTests : GameTest
{
    /// <summary>
    /// Fetched from GameApp on every access, so after NewWorld or a reload it returns the new
    /// GameState and not a stale one.
    /// </summary>
    private static GameState State
    {
        get { return GameApp.GetInstance().GetGameState(); }
    }

    /// <summary>
    /// Press Escape and advance one frame, so the back-key handling for that frame runs before the
    /// caller asserts.
    /// </summary>
    private static void Back()
    {
        EngineHost.PressKey(KeyCode.Escape);
        EngineHost.Frame();
    }

    [Fact]
    public void UIMgrShowsGetsHidesRewardsAndRoutesBackKey()
    {
        Page<UIExit>(UIPage.UIExit);
        // UIUnlockModel is set to refuse the back key, so the later Back presses can only close
        // UIExit.
        Page<UIUnlockModel>(UIPage.UIUnlockModel).acceptBackKey = false;
        BaseUI exit = uiMgr.ShowUI(UIPage.UIExit);
        // Shown pages are placed under the scene's Canvas.
        Assert.Same(GameObject.Find("Canvas").transform, exit.transform.parent);
        Assert.Same(exit, uiMgr.GetUI(UIPage.UIExit));
        // Argument 2 makes the page show the defense text. The text has two spaces, exactly as
        // asserted.
        UIUnlockModel unlock = (UIUnlockModel)uiMgr.ShowUI(UIPage.UIUnlockModel, 2);
        Assert.Equal("DEFENSE  UNLOCK", unlock.centerTxt.text);
        uiMgr.ShowUI(UIPage.UIUnlockModel, 1);
        // Showing an already open page again with a different argument keeps the same instance and
        // does not add a second one.
        Assert.Same(unlock, uiMgr.GetUI(UIPage.UIUnlockModel));
        uiMgr.ShowUI(UIPage.UIShowTip, 1, 0);
        // UIShowTip was not prepared in this fact, and afterwards GetUI reports no UIShowTip page.
        Assert.Null(uiMgr.GetUI(UIPage.UIShowTip));

        // 100 cash, 0 diamonds, one gun and an empty second gun name: the dialog shows "+100",
        // hides the diamond count and the second gun image, and uses the Rifle's sprite.
        uiMgr.ShowUIGetReward(100, 0, "Rifle", "");
        UIGetReward reward = (UIGetReward)uiMgr.GetUI(UIPage.UIGetReward);
        Assert.Equal("+100", reward.cashNum.text);
        Assert.False(reward.diaNum.gameObject.activeSelf);
        Assert.Same(State.GetWeaponByName("Rifle").GunSprite, reward.gunImage.sprite);
        Assert.False(reward.gunImage2.gameObject.activeSelf);
        uiMgr.HideUI(UIPage.UIGetReward);
        Assert.Null(uiMgr.GetUI(UIPage.UIGetReward));
        // HideUI both unregisters the page and destroys it. Unity's bool conversion on a destroyed
        // Object is false.
        Assert.False(reward);

        EngineHost.Run(1);
        // A fade to black starts. The Back pressed next, while it runs, leaves UIExit open, as the
        // NotNull check below shows.
        FadeAnimationScript.GetInstance().FadeInBlack(null);
        Back();
        EngineHost.Run(1);
        // With UI disabled, the EventSystem is switched off and the Escape press at 53 is ignored.
        uiMgr.SetUIEnable(false);
        Assert.False(Object.FindObjectOfType<EventSystem>().enabled);
        Back();
        Assert.NotNull(uiMgr.GetUI(UIPage.UIExit));
        uiMgr.SetUIEnable(true);
        // Once UI is enabled again, Back closes UIExit. UIUnlockModel refuses the back key, so it
        // stays open as the same instance.
        Back();
        Assert.Null(uiMgr.GetUI(UIPage.UIExit));
        Assert.Same(unlock, uiMgr.GetUI(UIPage.UIUnlockModel));

        uiMgr.ShowUI(UIPage.UIExit);
        // A freshly shown UIExit ignores an immediate Back. After 0.5 seconds, Back closes it.
        Back();
        Assert.NotNull(uiMgr.GetUI(UIPage.UIExit));
        EngineHost.Run(0.5f);
        Back();
        Assert.Null(uiMgr.GetUI(UIPage.UIExit));

        // With the fade object destroyed, Back no longer closes UIExit, even after a full second.
        Object.DestroyImmediate(FadeAnimationScript.GetInstance().gameObject);
        uiMgr.ShowUI(UIPage.UIExit);
        EngineHost.Run(1);
        Back();
        Assert.NotNull(uiMgr.GetUI(UIPage.UIExit));
    }

    [Fact]
    public void ExitYesQuitsAndNoHides()
    {
        Page<UIExit>(UIPage.UIExit);
        UIExit exit = (UIExit)uiMgr.ShowUI(UIPage.UIExit);
        // EngineHost records the quit request, so the fact can check that Yes asked to quit.
        exit.OnYesPressed();
        Assert.True(EngineHost.QuitRequested);
        exit.OnNoPressed();
        Assert.Null(uiMgr.GetUI(UIPage.UIExit));
    }

    [Fact]
    public void ShowTipModesShowTheirOwnContent()
    {
        UIShowTip p = Page<UIShowTip>(UIPage.UIShowTip);
        // Every mode-specific widget is switched off first, so each assertion proves that the
        // chosen mode turned its own widget on.
        foreach (Component c in new Component[] { p.num, p.icon, p.tip.transform, p.videoCD, p.videoMax, p.buyFail, p.tipMsg })
        {
            c.gameObject.SetActive(false);
        }
        // The tip helper passes the number and the mode as the two ShowUI arguments.
        System.Func<int, int, UIShowTip> tip = (n, mode) => (UIShowTip)uiMgr.ShowUI(UIPage.UIShowTip, n, mode);
        // Mode 0 shows the number with the coin icon. Mode 1 uses the diamond icon.
        UIShowTip cash = tip(50, 0);
        Assert.Equal("50", cash.num.text);
        Assert.Same(ResourceConfigScript.Instance.coinIcon, cash.icon.sprite);
        Assert.Same(ResourceConfigScript.Instance.diamondIcon, tip(6, 1).icon.sprite);
        // Mode 3 shows the not-enough tip and hides the number.
        UIShowTip notEnough = tip(0, 3);
        Assert.True(notEnough.tip.activeSelf);
        Assert.False(notEnough.num.gameObject.activeSelf);
        // Mode 4 puts the number into the cooldown sentence. Mode 5 shows the video limit, mode 6
        // the purchase failure, and mode 7 a free message set with InitTipMsg.
        Assert.Equal("Please wait, 30 seconds to watch again!", tip(30, 4).videoCD.text);
        Assert.True(tip(0, 5).videoMax.gameObject.activeSelf);
        Assert.True(tip(0, 6).buyFail.gameObject.activeSelf);
        UIShowTip msg = tip(0, 7);
        msg.InitTipMsg("hello");
        Assert.True(msg.tipMsg.gameObject.activeSelf);
        Assert.Equal("hello", msg.tipMsg.text);
    }

    [Fact]
    public void TeachStepsLiftTheLiveButtonsUnderTheirOverlay()
    {
        UITeach p = Page<UITeach>(UIPage.UIForceTip);
        // All four step overlays start hidden, so each step has to show its own.
        GameObject[] steps = { p.step01, p.step02, p.step03, p.step04 };
        foreach (GameObject s in steps)
        {
            s.SetActive(false);
        }
        // gun1, upgrade and btnStart inside the SelectGun panel are the buttons the steps lift.
        // They get a known size, pivot and position so the fact can prove that reparenting keeps
        // them.
        GameObject panel = Child(GameObject.Find("Canvas"), "SelectGun(Clone)");
        string[] names = { "gun1", "upgrade", "btnStart" };
        foreach (string n in names)
        {
            RectTransform r = (RectTransform)Child(panel, n).transform;
            r.sizeDelta = new Vector2(80, 40);
            r.pivot = new Vector2(0, 1);
            r.anchoredPosition3D = new Vector3(5, 6, 0);
        }
        UITeach first = (UITeach)uiMgr.ShowUI(UIPage.UIForceTip, 1);
        Assert.True(first.step01.activeSelf);
        UITeach third = null;
        // Steps 2, 3 and 4 map to gun1, upgrade and btnStart. Each step shows its overlay and
        // moves that button under it without changing the button's rect values.
        for (int step = 2; step <= 4; step++)
        {
            UITeach t = (UITeach)uiMgr.ShowUI(UIPage.UIForceTip, step);
            // The step-3 page is kept so OnclickStep03 can be tested after the loop.
            third = step == 3 ? t : third;
            GameObject overlay = new[] { t.step02, t.step03, t.step04 }[step - 2];
            RectTransform r = (RectTransform)GameObject.Find(names[step - 2]).transform;
            Assert.True(overlay.activeSelf);
            Assert.Same(overlay.transform, r.parent);
            Assert.Equal(new Vector2(80, 40), r.sizeDelta);
            Assert.Equal(new Vector2(0, 1), r.pivot);
            Assert.Equal(new Vector3(5, 6, 0), r.anchoredPosition3D);
        }
        // Closing step 1 hides it. gun1 stays under step02, so step 1 does not restore earlier
        // reparenting.
        first.OnclickStep01();
        Assert.False(first.step01.activeSelf);
        Assert.Same(first.step02.transform, GameObject.Find("gun1").transform.parent);
        // Leaving step 3 shows step 4, hides step 3 and returns "upgrade" to the panel, while
        // btnStart stays under step04.
        third.OnclickStep03();
        Assert.True(third.step04.activeSelf);
        Assert.False(third.step03.activeSelf);
        Assert.Same(panel.transform, GameObject.Find("upgrade").transform.parent);
        Assert.Same(third.step04.transform, GameObject.Find("btnStart").transform.parent);
    }

    [Fact]
    public void TryGunHidesThenConfirms()
    {
        Page<UITryGun>(UIPage.UITryGun);
        UITryGun page = (UITryGun)uiMgr.ShowUI(UIPage.UITryGun);
        bool hiddenFirst = false;
        // The callback records whether the page was already hidden when it ran, which proves the
        // page hides before it confirms.
        page.SetConfirmCallBack(() => hiddenFirst = uiMgr.GetUI(UIPage.UITryGun) == null);
        page.OnTryPressed();
        Assert.True(hiddenFirst);
        ((UITryGun)uiMgr.ShowUI(UIPage.UITryGun)).OnTryPressed();
        Assert.Null(uiMgr.GetUI(UIPage.UITryGun));
    }

    [Fact]
    public void MoneyRefusesOverdraftNotifiesAndCountsSpending()
    {
        GameState st = State;
        int notes = 0;
        // Both callbacks count into notes, so refused changes can be shown to notify nobody.
        st.RegisterCashNum(() => notes++);
        st.RegisterDiaNum(() => notes++);
        // Overdrafts are refused: 1000 - 1001 and 10 - 11 would go negative.
        Assert.False(st.Alert_cash(-1001));
        Assert.False(st.Alert_diamond(-11));
        Assert.Equal(0, notes);
        // Trace: 1000 - 300 + 50 = 750 cash and 10 - 4 = 6 diamonds, with three notifications for
        // the three accepted changes.
        Assert.True(st.Alert_cash(-300));
        Assert.True(st.Alert_diamond(-4));
        Assert.True(st.Alert_cash(50));
        Assert.Equal(750, st.Cash);
        Assert.Equal(6, st.Diamond);
        Assert.Equal(3, notes);
        // Only spending counts toward the daily tasks: the +50 cash is not added to CONSUME_CASH.
        Assert.Equal(300, DailyTaskMgr.Instance.GetDailyTaskNum(DailyTask.CONSUME_CASH));
        Assert.Equal(4, DailyTaskMgr.Instance.GetDailyTaskNum(DailyTask.CONSUME_DIA));
    }

    [Fact]
    public void UpgradeChargesByPriceSignAndRaisesOnlyThatAttribute()
    {
        GameState st = State;
        Weapon w = st.GetWeaponByName("Pistol");
        // A positive price is paid in cash: 1000 - 100 = 900.
        Assert.True(st.UpgradeWeapon(w, 1, 0, 0, 0, 0, 100));
        // A negative price is paid in diamonds: 10 - 3 = 7. The charger argument is 2, yet
        // ChargerLevel only rises to 1.
        Assert.True(st.UpgradeWeapon(w, 0, 0, 0, 0, 2, -3));
        // 5000 exceeds the 900 cash, so the upgrade is refused and no level changes.
        Assert.False(st.UpgradeWeapon(w, 0, 1, 0, 0, 0, 5000));
        Assert.Equal(900, st.Cash);
        Assert.Equal(7, st.Diamond);
        Assert.Equal(new[] { 1, 0, 0, 0, 1 }, new[] { w.DamageLevel, w.FrequencyLevel, w.AccuracyLevel, w.ReloadLevel, w.ChargerLevel });
    }

    [Fact]
    public void WeaponValuesAtLevelZeroAndMax()
    {
        Weapon w = State.GetWeaponByName("Pistol");
        // Pistol at level 0: damage 10 (next 11, max 20), attack interval 0.5 (next 0.475, max
        // 0.25) and charger 12 (next 14, max 22).
        Assert.Equal(new float[] { 10, 11, 20, 0.5f, 0.475f, 0.25f, 12, 14, 22 }, new float[] { w.Damage, w.GetNextLevelDamage(), w.GetMaxDamage(),
            w.AttackFrequency, w.GetNextLevelFrequency(), w.GetMaxFrenquency(), w.Charger, w.GetNextLevelCharger(), w.GetMaxCharger() });
        Assert.Equal(100, w.GetDamageUpgradePrice());
        Assert.False(w.IsMaxLevelDamage());
        // Level 10 is the damage maximum. Damage reaches 20 and the price reads 1100, against 100
        // at level 0.
        w.DamageLevel = 10;
        Assert.Equal(20, w.Damage);
        Assert.Equal(1100, w.GetDamageUpgradePrice());
        Assert.True(w.IsMaxLevelDamage());
    }

    [Fact]
    public void GiftIsGrantedOnce()
    {
        State.SuccessBuyGift(0);
        // The second purchase of gift 0 adds nothing: cash is 1000 + 5000 = 6000, not 11000, and
        // Rifle and Shotgun become owned.
        State.SuccessBuyGift(0);
        Assert.True(State.checkHaveGet(0));
        Assert.False(State.checkHaveGet(1));
        Assert.Equal(6000, State.Cash);
        Assert.Equal(WeaponExistState.Owned, State.GetWeaponByName("Rifle").Exist);
        Assert.Equal(WeaponExistState.Owned, State.GetWeaponByName("Shotgun").Exist);
    }

    /// <summary>
    /// Reloads the game record from PlayerPrefs. When newDay is set, the saved "day" field is first
    /// rewritten to 0, so the loader treats the record as coming from a different day.
    /// </summary>
    private static void Reload(bool newDay)
    {
        if (newDay)
        {
            JsonData record = JsonMapper.ToObject(PlayerPrefs.GetString("GameRecord"));
            record["day"] = 0;
            PlayerPrefs.SetString("GameRecord", record.ToJson());
        }
        GameApp.GetInstance().InitConfigDataAndGameRecorder();
    }

    [Fact]
    public void SaveRestoresRecordAndNewDayRestartsSignIn()
    {
        State.Alert_cash(500);
        // Gift 1 adds 20 diamonds (10 → 30) and the Sniper, and it leaves cash at 1000 + 500 =
        // 1500.
        State.SuccessBuyGift(1);
        State.GetWeaponByName("Pistol").ReloadLevel = 3;
        SignManager.Instance.nAlreadyLoginDayNum = 3;
        SignManager.Instance.bIsLoginRewardGotten = true;
        GameApp.GetInstance().Save();
        // A fresh world followed by a same-day reload must restore cash, diamonds, gifts, weapon
        // levels and the sign-in flag from the save.
        NewWorld();
        Reload(false);
        Assert.Equal(1500, State.Cash);
        Assert.Equal(30, State.Diamond);
        Assert.True(State.checkHaveGet(1));
        Assert.Equal(WeaponExistState.Owned, State.GetWeaponByName("Sniper").Exist);
        Assert.Equal(3, State.GetWeaponByName("Pistol").ReloadLevel);
        Assert.True(SignManager.Instance.bIsLoginRewardGotten);

        // On a new day the claimed flag clears and the login count of 3 is kept.
        Reload(true);
        Assert.False(SignManager.Instance.bIsLoginRewardGotten);
        Assert.Equal(3, SignManager.Instance.nAlreadyLoginDayNum);
        // A saved count of 8 comes back as 1 on the next new day.
        SignManager.Instance.nAlreadyLoginDayNum = 8;
        GameApp.GetInstance().Save();
        Reload(true);
        Assert.Equal(1, SignManager.Instance.nAlreadyLoginDayNum);
    }

    [Fact]
    public void DailyEnergyOpensBoxesAndNewDayResets()
    {
        DailyTaskMgr mgr = DailyTaskMgr.Instance;
        bool dot = true;
        // The callback mirrors the daily red dot, so the fact can watch it turn on and off.
        mgr.RefreshDayMissionBtn = b => dot = b;
        // Two normal levels give no energy. The third gives 20.
        mgr.AddDailyTaskNum(DailyTask.NORMAL_LEVEL, 2, false);
        Assert.Equal(0, mgr.GetEnegery());
        Assert.False(dot);
        mgr.AddDailyTaskNum(DailyTask.NORMAL_LEVEL, 1, false);
        Assert.Equal(20, mgr.GetEnegery());
        Assert.False(mgr.GetBoxIsReady(0));
        // One lottery draw makes box 0 ready but not box 1, and it turns the red dot on.
        mgr.AddDailyTaskNum(DailyTask.LOTTERY, 1, true);
        Assert.True(mgr.GetBoxIsReady(0));
        Assert.False(mgr.GetBoxIsReady(1));
        Assert.True(dot);
        // Claiming box 0 clears both the dot and the ready state.
        mgr.SetDailyBoxGot(0);
        Assert.False(dot);
        Assert.False(mgr.GetHasReadyBox());

        // A same-day reload keeps the count of 3. Setting DailyTaskDay to 0 makes the next load
        // treat the record as a new day, which resets counts and energy to 0.
        mgr.LoadDailyTaskRecorder();
        Assert.Equal(3, mgr.GetDailyTaskNum(DailyTask.NORMAL_LEVEL));
        PlayerPrefs.SetInt("DailyTaskDay", 0);
        mgr.LoadDailyTaskRecorder();
        Assert.Equal(0, mgr.GetDailyTaskNum(DailyTask.NORMAL_LEVEL));
        Assert.Equal(0, mgr.GetEnegery());
    }
}
