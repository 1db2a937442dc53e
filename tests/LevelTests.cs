/*
 * Tests LevelCtrl on each kind of level target, and UIRevive on its countdown, diamond and video
 * paths, inside the GameTest world. Level builds a level object inactive, so its fields are set
 * before the component wakes, and it rebuilds the UIComplete page each time. The shared game scene
 * is read through GameApp on each access. Tests that play several rounds put it back to
 * GamePlaying so the next level can win again. A bare Player object exists in every test, and the
 * revive tests check its active flag.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;
using Zombie3D;

public class LevelTests : GameTest
{
    static GameScene Scene { get { return GameApp.GetInstance().GetGameScene(); } }
    readonly GameObject player;

    public LevelTests()
    {
        // The revive tests expect this object to be inactive while UIRevive is up and active again
        // after a revive.
        player = new GameObject("Player");
    }

    // A level as its scene holds it; one enemy a spawner.
    LevelCtrl Level(LevelTarget target, int n, int spawners = 0)
    {
        GameObject go = new GameObject("Level");
        // Unity runs Awake and OnEnable when the object becomes active, so target, targetNum and
        // the spawners are all set before those callbacks run.
        go.SetActive(false);
        LevelCtrl lc = go.AddComponent<LevelCtrl>();
        lc.target = target;
        lc.targetNum = n;
        lc.enemySpawn = new List<BaseEnemySpawn>();
        for (int i = 0; i < spawners; i++)
        {
            GameObject s = Child(go, "Spawn" + i);
            // ClearedSpawnersWin destroys this Enemy child to empty its spawner.
            Child(s, "Enemy");
            lc.enemySpawn.Add(s.AddComponent<BaseEnemySpawn>());
        }
        go.SetActive(true);
        Page<UIComplete>(UIPage.UIComplete);
        return lc;
    }

    [Fact]
    public void CountTargetsWinAtTheirNumber()
    {
        DynamicData dd = Singleton<DynamicData>.Instance;
        LevelTarget[] targets = { LevelTarget.KILL_ENEMY, LevelTarget.HEADSHOT, LevelTarget.KILL_BOSS };
        string[] descs = { "Kill 2 zombies.", "Shoot the head 2 times.", "Hunt the BOSS." };
        for (int i = 0; i < 3; i++)
        {
            LevelCtrl lc = Level(targets[i], 2);
            string desc = null, num = null;
            lc.SetUICallBack(s => desc = s);
            lc.SetRewardNumCallBack((s, a) => num = s);
            Assert.Equal(descs[i], desc);
            // The listener order matches the targets, so ls[i] feeds the level's own target, while
            // (i+1)%3 and (i+2)%3 are the other two. Those are fired first with 2 to show that
            // they neither count nor win. For example, with i=1 (HEADSHOT), bossKill and kill get
            // 2, then headShot 1 gives "1/2".
            IntParamDelegate[] ls = { dd.killNumListener, dd.headShotNumListener, dd.bossKillListener };
            ls[(i + 1) % 3](2);
            ls[(i + 2) % 3](2);
            ls[i](1);
            Assert.Equal("1/2", num);
            // Reaching 1 of 2 must not open the complete page yet.
            Assert.Null(uiMgr.GetUI(UIPage.UIComplete));
            ls[i](2);
            Assert.Equal("2/2", num);
            Assert.Equal(PlayingState.GameWin, Scene.PlayingState);
            uiMgr.HideUI(UIPage.UIComplete);
            Object.DestroyImmediate(lc.gameObject);
            // The ?? chain is null only when every one of the three listeners has been removed by
            // the level's destruction.
            Assert.Null(dd.killNumListener ?? dd.headShotNumListener ?? dd.bossKillListener);
            Scene.PlayingState = PlayingState.GamePlaying;
        }
    }

    [Fact]
    public void TimersCountDownAndWinOnce()
    {
        LevelTarget[] targets = { LevelTarget.SURVIVOR, LevelTarget.DEFEND };
        string[] desc = new string[2], num = new string[2];
        for (int i = 0; i < 2; i++)
        {
            // k is a per-iteration copy, because a for loop's variable is shared by every lambda,
            // and each lambda needs to write its own slot.
            int k = i;
            LevelCtrl lc = Level(targets[i], 3);
            lc.SetUICallBack(s => desc[k] = s);
            lc.SetRewardNumCallBack((s, a) => num[k] = s);
            EngineHost.Run(0.1f);
            lc.StartMission();
        }
        Assert.Equal(new[] { "Hold for 3 seconds.", "Protect People 100 sec." }, desc);
        EngineHost.Run(0.5f);
        // Both displays read 2 here and 0 after the further 3 seconds, and the scene leaves
        // GamePlaying only once the timers run out.
        Assert.Equal(new[] { "2", "2" }, num);
        Assert.Equal(PlayingState.GamePlaying, Scene.PlayingState);
        EngineHost.Run(3);
        Assert.Equal(new[] { "0", "0" }, num);
        Assert.Equal(PlayingState.GameWin, Scene.PlayingState);
        Assert.Equal(2, GameObject.Find("Canvas").transform.childCount);
    }

    [Fact]
    public void ClearedSpawnersWin()
    {
        // With a NONE target and a count of 0, the only way to win is for both spawners to lose
        // their enemies.
        LevelCtrl lc = Level(LevelTarget.NONE, 0, 2);
        // Object.Destroy takes effect at the end of the frame, so the host must run before one
        // empty spawner can be shown not to win.
        Object.Destroy(lc.transform.GetChild(0).GetChild(0).gameObject);
        EngineHost.Run(0.1f);
        Assert.Null(uiMgr.GetUI(UIPage.UIComplete));
        Object.Destroy(lc.transform.GetChild(1).GetChild(0).gameObject);
        EngineHost.Run(0.2f);
        Assert.Equal(PlayingState.GameWin, Scene.PlayingState);
        Assert.Equal(1, GameObject.Find("Canvas").transform.childCount);
    }

    UIRevive Revive(float delay)
    {
        // The delay is set on the prefab before it is shown, so the shown copy counts down from
        // it.
        Page<UIRevive>(UIPage.UIRevive).delay = delay;
        return (UIRevive)uiMgr.ShowUI(UIPage.UIRevive);
    }

    [Fact]
    public void ReviveCountdownFailsOrEndsEndlessRun()
    {
        LevelCtrl lc = Level(LevelTarget.KILL_ENEMY, 5);
        Page<UIFail>(UIPage.UIFail);
        UIRevive r = Revive(2);
        Assert.False(player.activeSelf);
        Assert.Equal("2", r.time.text);
        EngineHost.Run(0.5f);
        // A 2-second delay reads "2" at the start and "1" after half a second.
        Assert.Equal("1", r.time.text);
        EngineHost.Run(2);
        Assert.Null(uiMgr.GetUI(UIPage.UIRevive));
        Assert.NotNull(uiMgr.GetUI(UIPage.UIFail));
        // In the second round, adding EndlessCtrl makes the same timeout a GameLose that opens
        // UIEndlessAccount instead of UIFail.
        Object.DestroyImmediate(lc.gameObject);
        Level(LevelTarget.ENDLESS, 0).gameObject.AddComponent<EndlessCtrl>();
        Page<UIEndlessAccount>(UIPage.UIEndlessAccount);
        Revive(2);
        EngineHost.Run(3);
        Assert.Equal(PlayingState.GameLose, Scene.PlayingState);
        Assert.NotNull(uiMgr.GetUI(UIPage.UIEndlessAccount));
    }

    /// <summary>
    /// A successful revive reactivates the player, sets the scene back to GamePlaying, closes the
    /// page and counts exactly one revive.
    /// </summary>
    void AssertRevived()
    {
        Assert.True(player.activeSelf);
        Assert.Equal(PlayingState.GamePlaying, Scene.PlayingState);
        Assert.Null(uiMgr.GetUI(UIPage.UIRevive));
        Assert.Equal(1, Singleton<DynamicData>.Instance.reviveNum);
    }

    [Fact]
    public void DiamondReviveCostsThree()
    {
        GameState gs = GameApp.GetInstance().GetGameState();
        // Alert_diamond is given the difference, which sets the balance to exactly 2. Pressing
        // with 2 shows a tip and spends nothing; adding 1 makes 3, and pressing then leaves 0, so
        // a revive costs 3.
        gs.Alert_diamond(2 - gs.Diamond);
        UIRevive r = Revive(10);
        // The scene is set to the lost state so that the revive's switch back to GamePlaying can
        // be checked.
        Scene.PlayingState = PlayingState.GameLose;
        r.OnDiamondRevivePressed();
        Assert.NotNull(Object.FindObjectOfType<UIShowTip>());
        Assert.Equal(2, gs.Diamond);
        Assert.False(player.activeSelf);
        gs.Alert_diamond(1);
        r.OnDiamondRevivePressed();
        Assert.Equal(0, gs.Diamond);
        AssertRevived();
    }

    [Fact]
    public void VideoReviveOrCountdownResumed()
    {
        UIRevive r = Revive(3);
        Scene.PlayingState = PlayingState.GameLose;
        // While no video plays, pressing leaves the player down and the countdown goes on: 3 has
        // become "2" half a second later.
        GMGSDK.VideoPlays = false;
        r.OnADRevivePressed();
        EngineHost.Run(0.5f);
        Assert.Equal("2", r.time.text);
        Assert.False(player.activeSelf);
        GMGSDK.VideoPlays = true;
        r.OnADRevivePressed();
        AssertRevived();
    }
}
