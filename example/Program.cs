using System;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// The start: plays the engine's part. It builds the Start and Main scenes as the Unity scenes
/// hold them, loads Start, runs frames until the cover page is up and prints what a player sees.
/// </summary>
public static class Program
{
    public static int Main()
    {
        Text loading = null;
        EngineHost.RegisterScene("Start", () =>
        {
            loading = new GameObject("LoadingText", typeof(RectTransform), typeof(Text)).GetComponent<Text>();
            GameObject start = new GameObject("StartScene");
            start.AddComponent<StartScene>().loadingText = loading;
        });
        EngineHost.RegisterScene("Main", () =>
        {
            new GameObject("Canvas", typeof(RectTransform));
            new GameObject("EventSystem", typeof(EventSystem));
            new GameObject("FadeAnimation", typeof(RectTransform), typeof(CanvasGroup), typeof(FadeAnimationScript));
            GameObject config = EngineHost.Prefab("ResourceConfigScript");
            ResourceConfigScript art = config.AddComponent<ResourceConfigScript>();
            art.btnAudio = new AudioClip { name = "btn" };
            art.coinIcon = new Sprite { name = "coin" };
            art.diamondIcon = new Sprite { name = "diamond" };
            art.gunSprite = Enumerable.Range(0, 12).Select(i => new Sprite { name = "gun" + i }).ToArray();
            art.modelIcon = Enumerable.Range(0, 4).Select(i => new Sprite { name = "mode" + i }).ToArray();
            EngineHost.RegisterResource("ResourceConfigScript", config);
            UnityEngine.Object.Instantiate(config);
            GameObject cover = EngineHost.Prefab("UICover");
            cover.AddComponent<UICover>().page = UIPage.UICover;
            UIMgr ui = new GameObject("UIMgr").AddComponent<UIMgr>();
            ui.uiPrefab.Add(cover);
            new GameObject("SceneControl").AddComponent<SceneControl>();
        });

        EngineHost.LoadScene("Start");
        string shown = null;
        for (int frame = 0; frame < 1000 && UnityEngine.Object.FindObjectOfType<UICover>() == null; frame++)
        {
            EngineHost.Frame();
            // The Start scene's text is gone after the frame that reaches 100 %, but that is what was shown.
            if ((object)loading != null && loading.text != shown)
            {
                shown = loading.text;
                Console.WriteLine("Loading " + shown);
            }
        }
        Console.WriteLine("Scene: " + SceneManager.GetActiveScene().name);
        Transform canvas = GameObject.Find("Canvas").transform;
        for (int i = 0; i < canvas.childCount; i++)
        {
            Console.WriteLine("Page: " + canvas.GetChild(i).GetComponent<BaseUI>().page);
        }
        return UnityEngine.Object.FindObjectOfType<UICover>() != null ? 0 : 1;
    }
}
