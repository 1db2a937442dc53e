/*
 * Checks the start-up flow and small UI pieces inside the GameTest world. It covers the loading
 * screen running into Main, the scene-control setup with its cover, the cover's start button,
 * button sounds bound through BaseUI's non-public methods, and FlagText's rise and fade. Scenes
 * are registered with EngineHost as builder delegates and loaded by name; non-public methods are
 * reached by reflection.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

/// <summary>The Start and Main scenes, the cover, button sounds and floating text.</summary>
public class StartTests : GameTest
{
    [Fact]
    public void StartSceneShowsLoadingUpTo100BeforeMainActivates()
    {
        Text text = null;
        EngineHost.RegisterScene("Start", () =>
        {
            text = new GameObject("loading").AddComponent<Text>();
            new GameObject("start").AddComponent<StartScene>().loadingText = text;
        });
        EngineHost.RegisterScene("Main", () => new GameObject("main"));
        EngineHost.LoadScene("Start");
        List<int> shown = new List<int>();
        // The loop is capped at 500 frames and records the shown percentage on each frame. The
        // scene must already be Main on the frame that shows 100, and still be Start on every
        // frame before it.
        for (int i = 0; i < 500 && SceneManager.GetActiveScene().name == "Start"; i++)
        {
            EngineHost.Frame();
            shown.Add(int.Parse(text.text.TrimEnd('%')));
            Assert.Equal(shown[i] == 100 ? "Main" : "Start", SceneManager.GetActiveScene().name);
        }
        Assert.Equal(0, shown[0]);
        Assert.Equal(100, shown[shown.Count - 1]);
        // Comparing with the sorted copy proves the percentage never goes down.
        Assert.Equal(shown.OrderBy(v => v), shown);
        Assert.IsType<SDKCallbackImpl>(GMGSDK.Callback);
    }

    [Fact]
    public void StartScenceKeepsItselfAndLoadsMain()
    {
        EngineHost.RegisterScene("Main", () => new GameObject("main"));
        GameObject start = new GameObject("start");
        start.AddComponent<StartScence>();
        EngineHost.Frame();
        Assert.Equal("Main", SceneManager.GetActiveScene().name);
        // Unity's bool conversion is false for a destroyed object, so this shows the start object
        // survives the load of Main.
        Assert.True(start);
        Assert.NotNull(GameObject.Find("main"));
    }

    [Fact]
    public void MainSceneSetsUpOnceShowsTheCoverThenTheLevelPage()
    {
        Page<UICover>(UIPage.UICover);
        Page<UILevel>(UIPage.UILevel);
        new GameObject("SceneControl").AddComponent<SceneControl>();
        Assert.IsType<SDKCallbackImpl>(GMGSDK.Callback);
        // The prefs file lands in the test's own folder, which shows saves follow
        // PERSISTENT_DATA_PATH.
        Assert.True(File.Exists(Path.Combine(saveDir, "playerprefs.json")));
        Assert.NotNull(uiMgr.GetUI(UIPage.UICover));
        Assert.True(Singleton<DynamicData>.Instance.isInit);
        Assert.NotNull(GameObject.Find("QualityManager").GetComponent<QualityManager>());
        int ticks = 0;
        Singleton<TimeMgr>.Instance.RegisterTimeTick(() => ticks++);
        EngineHost.Run(2.1f);
        // 2.1 seconds yields 2 ticks, one for each whole second.
        Assert.Equal(2, ticks);

        uiMgr.HideUI(UIPage.UICover);
        // The second SceneControl, created after the cover is hidden, opens the level page
        // directly and doesn't show the cover again.
        new GameObject("SceneControl").AddComponent<SceneControl>();
        Assert.NotNull(uiMgr.GetUI(UIPage.UILevel));
        Assert.Null(uiMgr.GetUI(UIPage.UICover));
    }

    [Fact]
    public void CoverStartOpensTheLevelPage()
    {
        Page<UILevel>(UIPage.UILevel);
        Page<UICover>(UIPage.UICover);
        UICover cover = (UICover)uiMgr.ShowUI(UIPage.UICover);
        cover.OnClickStart();
        Assert.Null(uiMgr.GetUI(UIPage.UICover));
        Assert.NotNull(uiMgr.GetUI(UIPage.UILevel));
    }

    [Fact]
    public void ButtonSoundsAreBoundOnceByTheEditorCommandPlayedOnClickAndCleared()
    {
        GameObject page = Child(GameObject.Find("Canvas"), "page");
        Button[] buttons = { Child(page, "a").AddComponent<Button>(), Child(page, "b").AddComponent<Button>() };
        UIExit ui = page.AddComponent<UIExit>();
        MethodInfo bind = typeof(BaseUI).GetMethod("BindBtnEffect", BindingFlags.Instance | BindingFlags.NonPublic);
        bind.Invoke(ui, null);
        // The binding is run twice, yet each button must end up with exactly one PlaySound.
        bind.Invoke(ui, null);
        AudioClip click = Singleton<ResourceConfigScript>.Instance.btnAudio;
        Assert.All(buttons, b => Assert.Same(click, Assert.Single(b.GetComponents<PlaySound>()).clip));

        buttons[0].onClick.Invoke();
        Assert.Contains(Singleton<SoundManager>.Instance.GetComponents<AudioSource>(), s => s.clip == click && s.isPlaying);

        // Clearing removes every PlaySound the binding added.
        typeof(BaseUI).GetMethod("ClearBtnEffect", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(ui, null);
        Assert.All(buttons, b => Assert.Empty(b.GetComponents<PlaySound>()));
    }

    [Fact]
    public void FlagTextRisesFadesAfterItsDelayAndIsDestroyed()
    {
        FlagText flag = Fill<FlagText>(Child(GameObject.Find("Canvas"), "flag"));
        flag.SetString("+50");
        Assert.Equal("+50", flag.content.text);
        EngineHost.Run(0.9f);
        // At 0.9 s, y is 13.5 and the text is still fully opaque. By 1.5 s, alpha is about 0.5,
        // and by 2.05 s y has stopped at 30.
        Assert.Equal(13.5f, flag.transform.localPosition.y, 1);
        Assert.Equal(1f, flag.canvasGroup.alpha);
        EngineHost.Run(0.6f);
        Assert.Equal(0.5f, flag.canvasGroup.alpha, 1);
        EngineHost.Run(0.55f);
        Assert.Equal(30f, flag.transform.localPosition.y, 3);
        // Unity's bool conversion is false once the object has been destroyed.
        Assert.False(flag.gameObject);
    }
}
