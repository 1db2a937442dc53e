/*
 * Builds a fresh, isolated game world for each test. It gives each test its own temp save folder
 * through PERSISTENT_DATA_PATH, resets the engine host and every static GameApp instance, and
 * creates the Main scene objects the game code looks for. Fill walks a component's serialized
 * fields and gives each empty one a blank object through Make, which calls back into Fill for
 * nested components until Fillable's depth limit stops it. Page builds a page prefab with Fill and
 * stores it in UIMgr.uiPrefab at its UIPage index, so the constructor must pad that list first.
 * Dispose resets the host and deletes the save folder.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using UnityEngine;
using UnityEngine.EventSystems;
using Xunit;
using Zombie3D;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Plays the engine's part for a test: a fresh world and save folder, and the Main scene's
/// objects (Canvas, EventSystem, fade, resource config, UIMgr) as the scene would hold them.
/// </summary>
public abstract class GameTest : IDisposable
{
    /// <summary>
    /// The GUID makes the folder unique to this test instance; nothing here creates it, so Dispose
    /// checks that it exists before deleting.
    /// </summary>
    protected readonly string saveDir = Path.Combine(Path.GetTempPath(), "z3d-" + Guid.NewGuid().ToString("N"));
    protected readonly UIMgr uiMgr;

    protected GameTest()
    {
        // This is set before anything else in setup, so every later step sees this test's folder
        // as the data path.
        Environment.SetEnvironmentVariable("PERSISTENT_DATA_PATH", saveDir);
        NewWorld();
        new GameObject("Canvas", typeof(RectTransform));
        new GameObject("EventSystem", typeof(EventSystem));
        new GameObject("Fade", typeof(RectTransform)).AddComponent<FadeAnimationScript>();
        GameObject config = EngineHost.Prefab("ResourceConfigScript");
        // Each array in the config gets 12 blank entries instead of the default 3.
        Fill<ResourceConfigScript>(config, 12);
        // The filled prefab is registered as a resource under its type name and then instantiated
        // once into the scene.
        EngineHost.RegisterResource("ResourceConfigScript", config);
        UnityEngine.Object.Instantiate(config);
        uiMgr = new GameObject("UIMgr").AddComponent<UIMgr>();
        // The list gets one null slot for each UIPage value other than UINone; pages that no test
        // builds with Page stay null.
        foreach (UIPage page in Enum.GetValues(typeof(UIPage)))
        {
            if (page != UIPage.UINone)
            {
                uiMgr.uiPrefab.Add(null);
            }
        }
        Page<UIGetReward>(UIPage.UIGetReward);
        Page<UIShowTip>(UIPage.UIShowTip);
        // This runs last, so it sees the filled config, the scene objects and the save path.
        GameApp.GetInstance().InitConfigDataAndGameRecorder();
    }

    /// <summary>Throws the world away, as a restart of the game, keeping the save folder.</summary>
    protected static void NewWorld()
    {
        EngineHost.Reset();
        // Every static field of type GameApp is cleared, whatever its name, so no instance
        // survives from the previous world.
        foreach (FieldInfo f in typeof(GameApp).GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
        {
            if (f.FieldType == typeof(GameApp))
            {
                f.SetValue(null, null);
            }
        }
    }

    public void Dispose()
    {
        // Directory.Delete with true is recursive, so files the game saved in subfolders are
        // removed as well.
        EngineHost.Reset();
        if (Directory.Exists(saveDir))
        {
            Directory.Delete(saveDir, true);
        }
    }

    /// <summary>Builds a page's prefab as the project's prefab would hold it and puts it in UIMgr's list.</summary>
    protected T Page<T>(UIPage page, int arrayLength = 3) where T : BaseUI
    {
        GameObject prefab = EngineHost.Prefab(typeof(T).Name);
        T ui = Fill<T>(prefab, arrayLength);
        // The page is set on the component inside the prefab, so every copy shown from it carries
        // the same page.
        ui.page = page;
        uiMgr.uiPrefab[(int)page] = prefab;
        return ui;
    }

    /// <summary>
    /// Passing false to SetParent keeps the local transform values, so the new child sits at its
    /// parent's origin.
    /// </summary>
    protected static GameObject Child(GameObject parent, string name)
    {
        GameObject go = new GameObject(name, typeof(RectTransform));
        go.transform.SetParent(parent.transform, false);
        return go;
    }

    /// <summary>Adds T and gives each object field a blank child, art field blank art, array field arrayLength of them.</summary>
    protected static T Fill<T>(GameObject go, int arrayLength = 3) where T : Component
    {
        return (T)Fill(go, typeof(T), arrayLength, 0);
    }

    /// <summary>
    /// The walk runs from the derived type up to, but not including, MonoBehaviour, so inherited
    /// fields are filled too. For a component that doesn't derive from MonoBehaviour, it stops when
    /// BaseType becomes null. For example, a public Button[] field with arrayLength 3 gets children
    /// named after the field with suffixes _0 to _2, each holding a filled Button.
    /// </summary>
    private static Component Fill(GameObject go, Type type, int arrayLength, int depth)
    {
        Component c = go.AddComponent(type);
        for (Type t = type; t != typeof(MonoBehaviour) && t != null; t = t.BaseType)
        {
            foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
            {
                bool serialized = f.IsPublic || f.IsDefined(typeof(SerializeField));
                // A value-type field boxes to a non-null value, so it is always skipped, just like
                // a reference that is already set.
                if (!serialized || f.IsDefined(typeof(HideInInspector)) || f.GetValue(c) != null)
                {
                    continue;
                }
                Type element = f.FieldType.IsArray ? f.FieldType.GetElementType() : f.FieldType;
                if (!Fillable(element, depth))
                {
                    continue;
                }
                if (f.FieldType.IsArray)
                {
                    Array array = Array.CreateInstance(element, arrayLength);
                    for (int i = 0; i < arrayLength; i++)
                    {
                        array.SetValue(Make(go, f.Name + "_" + i, element, arrayLength, depth), i);
                    }
                    f.SetValue(c, array);
                }
                else
                {
                    f.SetValue(c, Make(go, f.Name, element, arrayLength, depth));
                }
            }
        }
        return c;
    }

    /// <summary>
    /// Sprites, clips, GameObjects and any Transform are always fillable. Other concrete components
    /// are fillable only below depth 2 and never when they are BaseUI pages. So the top component
    /// (depth 0) fills a component at depth 1, which fills one at depth 2, whose own component
    /// fields are left null.
    /// </summary>
    private static bool Fillable(Type type, int depth)
    {
        if (type == typeof(Sprite) || type == typeof(AudioClip) || type == typeof(GameObject) || typeof(Transform).IsAssignableFrom(type))
        {
            return true;
        }
        return typeof(Component).IsAssignableFrom(type) && !type.IsAbstract && !typeof(BaseUI).IsAssignableFrom(type) && depth < 2;
    }

    /// <summary>
    /// Sprites and clips come back as bare named objects with no child. Every other type gets a
    /// child named after the field, and Make returns that child, its transform (a RectTransform,
    /// since Child creates one) or a component filled one level deeper.
    /// </summary>
    private static object Make(GameObject parent, string name, Type type, int arrayLength, int depth)
    {
        if (type == typeof(Sprite))
        {
            return new Sprite { name = name };
        }
        if (type == typeof(AudioClip))
        {
            return new AudioClip { name = name };
        }
        GameObject go = Child(parent, name);
        if (type == typeof(GameObject))
        {
            return go;
        }
        if (typeof(Transform).IsAssignableFrom(type))
        {
            return go.transform;
        }
        return Fill(go, type, arrayLength, depth + 1);
    }
}
