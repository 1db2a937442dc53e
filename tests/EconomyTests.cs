/*
 * Runs the economy pages the way the game opens them: money panel, sign-in, gun upgrade and
 * purchase, gift packs, the not-enough dialog, free diamonds and the endless leaderboard.
 * Purchases and reward videos go through GMGSDK switches: ChargePays starts refusing, so a failed
 * buy is shown before it is turned on, and VideoPlays is turned off at one point. Saved both saves
 * and compares, so it proves that an action had already written the record. Tips lists every open
 * tip under the Canvas in hierarchy order.
 */
using System.Collections.Generic;
using System.Linq;
using LitJson;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using Zombie3D;

/// <summary>
/// Economy pages as the game opens them: money, sign-in, weapons, gifts, dialogs, leaderboard.
/// </summary>
public class EconomyTests : GameTest
{
    static GameState GS => GameApp.GetInstance().GetGameState();

    static UIShowTip[] Tips => GameObject.Find("Canvas").GetComponentsInChildren<UIShowTip>();

    /// <summary>
    /// The need-buy dialog, or null once it has closed.
    /// </summary>
    UINotEnough Dialog => (UINotEnough)uiMgr.GetUI(UIPage.UINeedBuy);

    /// <summary>True when the saved record already holds the current state.</summary>
    static bool Saved()
    {
        string saved = PlayerPrefs.GetString("GameRecord");
        // Saves as a side effect. If the string is unchanged, the action under test had already
        // persisted its changes.
        GameApp.GetInstance().Save();
        return saved == PlayerPrefs.GetString("GameRecord");
    }

    [Fact]
    public void MoneyPanelFollowsBalancesUntilDestroyedAndOpensShop()
    {
        Page<UIShop>(UIPage.UIShop);
        GameObject prefab = EngineHost.Prefab("Money");
        Fill<UIMoneyPanel>(prefab);
        // The panel shows 1000 and 10 at start, then follows each balance change.
        UIMoneyPanel m = Object.Instantiate(prefab).GetComponent<UIMoneyPanel>();
        Text[] t = { m.CoinNum, m.DiaNum };
        Assert.Equal("1000 10", t[0].text + " " + t[1].text);
        GS.Alert_cash(-300);
        GS.Alert_diamond(5);
        Assert.Equal("700 15", t[0].text + " " + t[1].text);
        m.DoOpenShop();
        Assert.NotNull(uiMgr.GetUI(UIPage.UIShop));
        // After destruction, later changes leave the old texts at "700 15".
        Object.DestroyImmediate(m.gameObject);
        GS.Alert_cash(1);
        GS.Alert_diamond(1);
        Assert.Equal("700 15", t[0].text + " " + t[1].text);
    }

    [Fact]
    public void SignInGrantsTodaysSlotOnly()
    {
        UISign ui = Page<UISign>(UIPage.UISign, 7);
        // Rewards cycle by day: 100 cash, 5 diamonds, the Rifle, then repeat.
        TipType[] type = { TipType.CASH, TipType.DIAMOND, TipType.BUYGUN };
        string[] content = { "100", "5", "Rifle" };
        for (int i = 0; i < 7; i++)
        {
            DayReward d = ui.days[i];
            d.gameObject.name = "Day" + (i + 1);
            Child(d.gameObject, "Button").AddComponent<Button>();
            d.type = type[i % 3];
            d.rewardContent = content[i % 3];
            d.btnClose = ui.btnclose;
        }
        for (int day = 1; day <= 3; day++)
        {
            // Each day: earlier slots read RECEIVED, only today's button is clickable and close
            // stays hidden until the claim.
            SignManager.Instance.nAlreadyLoginDayNum = day;
            SignManager.Instance.bIsLoginRewardGotten = false;
            int cash = GS.Cash, dia = GS.Diamond;
            UISign s = (UISign)uiMgr.ShowUI(UIPage.UISign);
            Assert.False(s.btnclose.activeSelf);
            for (int i = 0; i < 7; i++)
            {
                Assert.Equal(i < day - 1, s.days[i].DayNum.text == "RECEIVED");
                Assert.Equal(i == day - 1, s.days[i].transform.Find("Button").GetComponent<Button>().interactable);
            }
            // Claiming pays only today's reward (day 1 +100 cash, day 2 +5 diamonds, day 3 the
            // Rifle), marks the slot, shows close, sets the flag, advances the day count and
            // saves.
            s.days[day - 1].OnclickReward();
            Assert.Equal(new[] { cash + (day == 1 ? 100 : 0), dia + (day == 2 ? 5 : 0) }, new[] { GS.Cash, GS.Diamond });
            Assert.Equal(day == 3, GS.GetWeaponByName("Rifle").Exist == WeaponExistState.Owned);
            Assert.NotNull(uiMgr.GetUI(UIPage.UIGetReward));
            uiMgr.HideUI(UIPage.UIGetReward);
            Assert.Equal("RECEIVED", s.days[day - 1].DayNum.text);
            Assert.True(s.btnclose.activeSelf && SignManager.Instance.bIsLoginRewardGotten);
            Assert.Equal(day + 1, SignManager.Instance.nAlreadyLoginDayNum);
            Assert.True(Saved());
            s.OnBackPressed();
            // Reopening marks the claimed slot as today and leaves the next slot unclaimed.
            s = (UISign)uiMgr.ShowUI(UIPage.UISign);
            Assert.True(s.days[day - 1].imgToday.gameObject.activeSelf && s.days[day].DayNum.text != "RECEIVED");
            s.OnBackPressed();
        }
    }

    GunUpgradeItem ShowGun(int gun)
    {
        UISelectGun ui = Page<UISelectGun>(UIPage.UISelectGun);
        // A single Damage upgrade row inside UISelectGun. The not-enough dialog is prepared for
        // shortfalls.
        Fill<GunUpgradeItem>(Child(ui.gameObject, "Damage")).bindType = GunAttributeType.Damage;
        Page<UINotEnough>(UIPage.UINeedBuy);
        return uiMgr.ShowUI(UIPage.UISelectGun, gun, 0).GetComponentInChildren<GunUpgradeItem>();
    }

    [Fact]
    public void UpgradeRowRaisesChargesAndAsksForTheShortfall()
    {
        GunUpgradeItem row = ShowGun(0);
        Weapon w = GS.GetWeapons()[0];
        // Pistol damage at level 0: 10 of max 20, price 100, slider 0. The red point shows while
        // cash exceeds the price.
        Assert.Equal("10/20 100 0", row.disPlayValue.text + " " + row.upgradePrice.text + " " + row.curSlider.value);
        Assert.True(row.redPoint.activeSelf);
        // Cash 1000 - 700 = 300. The upgrade costs 100, leaving 200, and the row moves to 11/20
        // with price 200 and slider 0.1.
        GS.Alert_cash(-700);
        row.OnUpgradePressed();
        Assert.Equal(new[] { 1, 200 }, new[] { w.DamageLevel, GS.Cash });
        Assert.Equal("11/20 200 0.1", row.disPlayValue.text + " " + row.upgradePrice.text + " " + row.curSlider.value);
        Assert.Equal(1, DailyTaskMgr.Instance.GetDailyTaskNum(DailyTask.UPGRADE_GUN));
        Assert.True(Saved());
        // With 200 cash against a 200 price the red point is off. At 201 it is on.
        Assert.False(row.redPoint.activeSelf);
        GS.Alert_cash(1);
        Assert.True(row.redPoint.activeSelf);
        // With 100 cash against 200, the press opens the cash tip with needGot 100 and leaves the
        // level at 1.
        GS.Alert_cash(-101);
        row.OnUpgradePressed();
        Assert.True(Dialog.cashTip.activeSelf);
        Assert.Equal(new[] { 100, 1 }, new[] { GS.needGot, w.DamageLevel });
        GS.Alert_cash(100000);
        // Nine more presses reach level 10: the row reads 20/20 and the upgrade button hides.
        for (int i = 0; i < 9; i++)
        {
            row.OnUpgradePressed();
        }
        Assert.Equal("20/20", row.disPlayValue.text);
        Assert.False(row.btnUpgrade.activeSelf);
        Page<UILevel>(UIPage.UILevel, 0);
        // Back from the gun page returns to UILevel.
        uiMgr.GetUI(UIPage.UISelectGun).OnKeyBackPressed();
        Assert.Null(uiMgr.GetUI(UIPage.UISelectGun));
        Assert.NotNull(uiMgr.GetUI(UIPage.UILevel));
    }

    [Theory]
    [InlineData(1, 1000)]
    [InlineData(3, 40)]
    public void BuyingAGunPaysByPriceSignOrAsksForTheShortfall(int gun, int shortfall)
    {
        // An unowned gun's row button is disabled. Pressing upgrade opens the buy confirmation.
        GunUpgradeItem row = ShowGun(gun);
        Assert.False(row.btn.interactable);
        row.OnUpgradePressed();
        Assert.True(Dialog.buyGunTip.activeSelf);
        // Confirming without funds swaps to the cash tip for gun 1 (price 2000 against 1000 held)
        // or the diamond tip for gun 3 (price 50 against 10).
        Dialog.OnShopPressed();
        Assert.True((gun == 1 ? Dialog.cashTip : Dialog.diamondTip).activeSelf);
        Assert.Equal(shortfall, GS.needGot);
        Dialog.OnClosePressed();
        // Now 2000 cash and 50 diamonds: gun 1 leaves 0 and 50, gun 3 leaves 2000 and 0.
        GS.Alert_cash(1000);
        GS.Alert_diamond(40);
        row.OnUpgradePressed();
        Dialog.OnShopPressed();
        Assert.True(row.btn.interactable);
        // After a fresh world and reload, ownership, balances and the BUY_GUN count must come back
        // from the save.
        NewWorld();
        GameApp.GetInstance().InitConfigDataAndGameRecorder();
        DailyTaskMgr.Instance.LoadDailyTaskRecorder();
        Assert.Equal(WeaponExistState.Owned, GS.GetWeapons()[gun].Exist);
        Assert.Equal(gun == 1 ? new[] { 0, 50 } : new[] { 2000, 0 }, new[] { GS.Cash, GS.Diamond });
        Assert.Equal(1, DailyTaskMgr.Instance.GetDailyTaskNum(DailyTask.BUY_GUN));
    }

    [Fact]
    public void GiftBagMarksBoughtPacksAndGrantsOnlyWhenPaid()
    {
        Page<UIGiftBag>(UIPage.UIGiftBag, 6);
        GS.SuccessBuyGift(2);
        UIGiftBag g = (UIGiftBag)uiMgr.ShowUI(UIPage.UIGiftBag);
        for (int i = 0; i < 6; i++)
        {
            Assert.Equal(GS.price[i] + GS.desc[i], g.txtLable[i].text + g.txtDesc[i].text);
            // Pack 2 shows as bought with its button disabled, and every other pack stays buyable.
            Assert.Equal(i == 2, g.havebuy[i].activeSelf);
            Assert.Equal(i != 2, g.btnBuy[i].interactable);
        }
        g.OnclickBuy(0);
        // With charging refused, a buy-fail tip appears and nothing is granted.
        Assert.True(Tips[0].buyFail.gameObject.activeSelf);
        Assert.False(GS.checkHaveGet(0));
        GMGSDK.ChargePays = true;
        g.OnclickBuy(0);
        // 16000 = 1000 start + 10000 from pack 2 + 5000 from pack 0, the same 5000 seen in
        // GiftIsGrantedOnce.
        Assert.Equal(16000, GS.Cash);
        Assert.True(g.havebuy[0].activeSelf);
        Assert.False(g.btnBuy[0].interactable);
    }

    [Fact]
    public void PushGiftOffersAnUnboughtPackElseOnlyTheVideoBundle()
    {
        Page<UIPushGift>(UIPage.UIPushGift, 6);
        for (int i = 0; i < 5; i++)
        {
            GS.SuccessBuyGift(i);
        }
        // Packs 0 to 4 are owned and Random is seeded. The loop reopens the page until it offers a
        // pack, which can only be pack 5.
        Random.InitState(1);
        UIPushGift p;
        while (!(p = (UIPushGift)uiMgr.ShowUI(UIPage.UIPushGift)).btnBuy.activeSelf)
        {
            p.OnClosePressed();
        }
        Assert.Equal("$9.99 Ultimate pack +30000", p.price.text + " " + p.des.text + " " + p.txt01.text);
        Assert.Same(p.giftImage[5], p.curGiftImg.sprite);
        Assert.Same(GS.GetWeaponByName("MachineGun").GunSprite, p.Img02.sprite);
        // The first buy fails while charging is refused. The second grants pack 5 and closes the
        // page.
        p.OnBuyPressed();
        Assert.True(Tips[0].buyFail.gameObject.activeSelf);
        GMGSDK.ChargePays = true;
        p.OnBuyPressed();
        Assert.True(GS.checkHaveGet(5));
        Assert.Null(uiMgr.GetUI(UIPage.UIPushGift));
        int cash = GS.Cash, dia = GS.Diamond;
        // With every pack bought, the page offers only the video bundle: +6 diamonds and +7500
        // cash.
        p = (UIPushGift)uiMgr.ShowUI(UIPage.UIPushGift);
        Assert.True(p.btnAd.activeSelf && !p.btnBuy.activeSelf);
        Assert.Equal("+6 +7500", p.txt01.text + " " + p.txt02.text);
        p.OnclickAd();
        Assert.Equal(new[] { cash + 7500, dia + 6 }, new[] { GS.Cash, GS.Diamond });
        // Tips[0] is the earlier buy-fail tip. The bundle adds one tip per currency.
        Assert.Equal("6 7500", Tips[1].num.text + " " + Tips[2].num.text);
        Assert.Null(uiMgr.GetUI(UIPage.UIPushGift));
    }

    UINotEnough ShowDialog(int type)
    {
        return (UINotEnough)uiMgr.ShowUI(UIPage.UINeedBuy, type);
    }

    [Fact]
    public void NotEnoughDialogLayoutsRewardsAndButtons()
    {
        Page<UINotEnough>(UIPage.UINeedBuy).addDiaNum = 3;
        Page<UIShop>(UIPage.UIShop);
        for (int t = 0; t < 3; t++)
        {
            UINotEnough d = ShowDialog(t);
            // Types 0, 1 and 2 show the cash, diamond and buy-gun tips. Type 2 labels its buttons
            // CANCEL/BUY, the others FREE/SHOP, and Back closes each one.
            Assert.Equal(new[] { t == 0, t == 1, t == 2 }, new[] { d.cashTip.activeSelf, d.diamondTip.activeSelf, d.buyGunTip.activeSelf });
            Assert.Equal(t == 2 ? "CANCEL BUY" : "FREE SHOP", d.btnText1.text + " " + d.btnText2.text);
            d.OnKeyBackPressed();
            Assert.Null(Dialog);
        }
        bool bought = false;
        // For type 2, the confirm callback runs only after the dialog has closed.
        ShowDialog(2).SetConfirmCallBack(() => bought = Dialog == null);
        Dialog.OnShopPressed();
        Assert.True(bought);
        ShowDialog(1).OnShopPressed();
        Assert.NotNull(uiMgr.GetUI(UIPage.UIShop));
        Assert.Null(Dialog);
        // With no completed levels, the cash video pays 1000.
        ShowDialog(0).OnAdPressed();
        Assert.Equal(2000, GS.Cash);
        GameRecord r = GS.GetRecord();
        // Two levels marked complete are saved and reloaded, keeping 2000 cash. The next cash
        // video pays 630, giving 2630.
        r.levels[0] = r.levels[1] = (int)LevelState.Complete;
        PlayerPrefs.SetString("GameRecord", JsonMapper.ToJson(r));
        GameApp.GetInstance().InitConfigDataAndGameRecorder();
        ShowDialog(0).OnAdPressed();
        Assert.Equal(2630, GS.Cash);
        Assert.True(Saved());
        // The diamond video pays addDiaNum, 3: 10 + 3 = 13. Both payouts save and show tips
        // reading 1000, 630 and 3.
        ShowDialog(1).OnAdPressed();
        Assert.Equal(13, GS.Diamond);
        Assert.True(Saved());
        Assert.Equal("1000 630 3", string.Join(" ", Tips.Select(x => x.num.text)));
        Assert.Null(Dialog);
        // With the video refused, pressing ad on type 2 still closes the dialog.
        GMGSDK.VideoPlays = false;
        ShowDialog(2).OnAdPressed();
        Assert.Null(Dialog);
    }

    [Fact]
    public void FreeDiamondVideoGrantsSix()
    {
        // The video pays 6 diamonds (10 → 16), shows "+6" and saves.
        new GameObject("Free").AddComponent<FreeDiamond>().OnFreeDiamondPressed();
        Assert.Equal(16, GS.Diamond);
        Assert.Equal("+6", ((UIGetReward)uiMgr.GetUI(UIPage.UIGetReward)).diaNum.text);
        Assert.True(Saved());
    }

    // Scores 10..100; rows: first rank, then each row's score, * on the highlighted one.
    [Theory]
    [InlineData(5, "1 100 90 80 70 60 50 40")]
    [InlineData(200, "1 200* 100 90 80 70 60 50")]
    [InlineData(55, "3 80 70 60 55* 50 40 30")]
    [InlineData(95, "1 100 95* 90 80 70 60 50")]
    [InlineData(15, "5 60 50 40 30 20 15* 10")]
    [InlineData(50, "3 80 70 60 50* 50 40 30")]
    [InlineData(60, "2 90 80 70 60* 60 50 40")]
    public void RankConfirmOpensSevenRowsAroundTheScore(int score, string rows)
    {
        // The list is replaced with scores 10 to 100, and the endless score is placed among them.
        // A score equal to an existing one goes above it, and a score below all ten is not shown.
        Page<UIRankConfirm>(UIPage.UIRankConfirm);
        Page<UIRank>(UIPage.UIRank, 7);
        List<RankInfo> list = GS.GetAllRankInfo();
        list.Clear();
        for (int i = 1; i <= 10; i++)
        {
            list.Add(new RankInfo(i * 10, "n" + i));
        }
        GS.endlessModeScore = score;
        ((UIRankConfirm)uiMgr.ShowUI(UIPage.UIRankConfirm)).OnConfirmPressed();
        Assert.Equal(1, PlayerPrefs.GetInt("agreeToShareData"));
        Assert.Null(uiMgr.GetUI(UIPage.UIRankConfirm));
        UIRankInfo[] ui = ((UIRank)uiMgr.GetUI(UIPage.UIRank)).allRankUI;
        Assert.Equal(rows, ui[0].rank.text + " " + string.Join(" ", ui.Select(x => x.score.text + (x.dian.activeSelf ? "*" : ""))));
    }
}
