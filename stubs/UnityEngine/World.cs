// Stand-in for the Unity engine (UnityEngine): the one static world the engine keeps (objects,
// lifecycle calls, coroutines, frames, scenes), and EngineHost, the host's side of it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace UnityEngine
{
    internal static class World
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Object> pendingDestroy = new List<Object>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        internal static readonly Dictionary<string, Object> resources = new Dictionary<string, Object>();
        internal static readonly HashSet<KeyCode> keysNextFrame = new HashSet<KeyCode>();
        internal static readonly HashSet<KeyCode> keysThisFrame = new HashSet<KeyCode>();
        internal static readonly List<AsyncOperation> loads = new List<AsyncOperation>();
        internal static Action tweens;
        internal static List<Behaviour> deferred;
        internal static string activeScene = string.Empty;
        internal static string pendingScene;
        internal static bool quitRequested;
        internal static float time;
        internal static float deltaTime;

        private static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

        internal static void Call(Behaviour b, string method)
        {
            if (!(b is MonoBehaviour))
            {
                return;
            }
            Type type = b.GetType();
            if (!methods.TryGetValue((type, method), out MethodInfo info))
            {
                for (Type t = type; t != null && info == null; t = t.BaseType)
                {
                    info = t.GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
                }
                methods[(type, method)] = info;
            }
            if (info == null)
            {
                return;
            }
            try
            {
                object result = info.Invoke(b, null);
                if (result is IEnumerator routine)
                {
                    ((MonoBehaviour)b).StartCoroutine(routine);
                }
            }
            catch (TargetInvocationException e)
            {
                // The script's own exception is rethrown to the caller, so a throw in Update ends
                // the whole frame; Unity logs it and goes on with the other scripts.
                ExceptionDispatchInfo.Capture(e.InnerException).Throw();
            }
        }

        /// <summary>Awake, then OnEnable when enabled, for a component of a live object.</summary>
        internal static void Awaken(Component c)
        {
            if (!(c is Behaviour b))
            {
                return;
            }
            if (deferred != null)
            {
                deferred.Add(b);
                return;
            }
            if (!b.awoken)
            {
                b.awoken = true;
                Call(b, "Awake");
            }
            if (b.enabled && !b.enableCalled && b.gameObject.Live)
            {
                b.enableCalled = true;
                Call(b, "OnEnable");
            }
        }

        internal static IEnumerable<GameObject> Subtree(GameObject go)
        {
            yield return go;
            foreach (Transform child in go.transform.children.ToArray())
            {
                foreach (GameObject g in Subtree(child.gameObject))
                {
                    yield return g;
                }
            }
        }

        /// <summary>Runs a change, then Awake/OnEnable or OnDisable where an object's activity changed.</summary>
        internal static void ChangeActivity(GameObject go, Action change)
        {
            List<GameObject> tree = Subtree(go).ToList();
            List<bool> before = tree.Select(g => g.Live).ToList();
            change();
            for (int i = 0; i < tree.Count; i++)
            {
                bool now = tree[i].Live;
                if (now == before[i])
                {
                    continue;
                }
                foreach (Component c in tree[i].components.ToArray())
                {
                    if (now)
                    {
                        Awaken(c);
                    }
                    else if (c is Behaviour b && b.enableCalled)
                    {
                        b.enableCalled = false;
                        Call(b, "OnDisable");
                    }
                }
                if (!now)
                {
                    coroutines.RemoveAll(co => co.owner.gameObject == (object)tree[i]);
                }
            }
        }

        internal static void DestroyNow(Object obj)
        {
            if (!obj)
            {
                return;
            }
            if (obj is Component c)
            {
                if (c is Transform)
                {
                    // A Transform is kept with no message; Unity keeps it too but logs an error.
                    return;
                }
                if (c is Behaviour b)
                {
                    if (b.enableCalled)
                    {
                        b.enableCalled = false;
                        Call(b, "OnDisable");
                    }
                    if (b.awoken)
                    {
                        Call(b, "OnDestroy");
                    }
                }
                c.gameObject.components.Remove(c);
                coroutines.RemoveAll(co => co.owner == (object)c);
                c.destroyed = true;
                return;
            }
            GameObject go = (GameObject)obj;
            // As in Unity, every behaviour of the tree is disabled before any of it is destroyed.
            foreach (Behaviour b in Subtree(go).SelectMany(g => g.components.OfType<Behaviour>()).Where(b => b.enableCalled).ToList())
            {
                b.enableCalled = false;
                Call(b, "OnDisable");
            }
            foreach (GameObject g in Subtree(go).Reverse())
            {
                foreach (Component comp in g.components.ToArray())
                {
                    if (comp is Behaviour)
                    {
                        DestroyNow(comp);
                    }
                    comp.destroyed = true;
                }
                objects.Remove(g);
                g.destroyed = true;
            }
            Transform parent = go.transform.m_Parent;
            if (parent != null)
            {
                parent.children.Remove(go.transform);
            }
        }

        internal static GameObject Clone(GameObject original)
        {
            Dictionary<Object, Object> map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
            List<(Component, Component)> pairs = new List<(Component, Component)>();
            GameObject copy = null;
            AwakenAfter(() =>
            {
                copy = CloneTree(original, null, map, pairs);
                copy.name = original.name + "(Clone)";
                foreach ((Component from, Component to) in pairs)
                {
                    CopyFields(from, to, from.GetType(), map);
                }
            });
            return copy;
        }

        /// <summary>Runs a build, then Awake/OnEnable for what it added to live objects, as after a scene load.</summary>
        private static void AwakenAfter(Action build)
        {
            List<Behaviour> saved = deferred;
            deferred = new List<Behaviour>();
            build();
            List<Behaviour> woken = deferred;
            deferred = saved;
            foreach (Behaviour b in woken)
            {
                if (b && b.gameObject.Live)
                {
                    Awaken(b);
                }
            }
        }

        private static GameObject CloneTree(GameObject original, Transform parent, Dictionary<Object, Object> map, List<(Component, Component)> pairs)
        {
            GameObject copy = new GameObject(original.name, original.transform is RectTransform ? new[] { typeof(RectTransform) } : new Type[0]);
            copy.activeSelfField = original.activeSelfField;
            map[original] = copy;
            Transform t = copy.transform;
            if (parent != null)
            {
                t.m_Parent = parent;
                parent.children.Add(t);
            }
            t.localPosition = original.transform.localPosition;
            t.localRotation = original.transform.localRotation;
            t.localScale = original.transform.localScale;
            if (t is RectTransform rt)
            {
                rt.sizeDelta = ((RectTransform)original.transform).sizeDelta;
                rt.pivot = ((RectTransform)original.transform).pivot;
            }
            map[original.transform] = t;
            foreach (Component c in original.components.Skip(1))
            {
                Component cc = (Component)Activator.CreateInstance(c.GetType(), true);
                cc.gameObject = copy;
                copy.components.Add(cc);
                map[c] = cc;
                pairs.Add((c, cc));
                if (cc is Behaviour b)
                {
                    deferred.Add(b);
                }
            }
            foreach (Transform child in original.transform.children)
            {
                CloneTree(child.gameObject, t, map, pairs);
            }
            return copy;
        }

        /// <summary>Copies what Unity serializes: public and [SerializeField] fields.</summary>
        private static void CopyFields(object from, object to, Type type, Dictionary<Object, Object> map)
        {
            for (Type t = type; t != null && t != typeof(Object); t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    bool serialized = (f.IsPublic || f.IsDefined(typeof(SerializeField))) && !f.IsInitOnly && !f.IsNotSerialized;
                    if (serialized && TryCopy(f.GetValue(from), f.FieldType, map, out object value))
                    {
                        f.SetValue(to, value);
                    }
                }
            }
        }

        private static bool TryCopy(object value, Type type, Dictionary<Object, Object> map, out object result)
        {
            result = value;
            // A null stays null, whereas Unity's serializer gives a new empty instance for a null
            // field of a [Serializable] class, an array or a List.
            if (value == null || type.IsPrimitive || type.IsEnum || type == typeof(string) || type.IsValueType)
            {
                return true;
            }
            if (value is Object o)
            {
                if (map.TryGetValue(o, out Object mapped))
                {
                    result = mapped;
                }
                return true;
            }
            if (type.IsArray && type.GetArrayRank() > 1)
            {
                return false; // Unity serializes no multidimensional array: the copy keeps its own
            }
            if (type.IsArray)
            {
                Array source = (Array)value;
                Array array = Array.CreateInstance(type.GetElementType(), source.Length);
                for (int i = 0; i < source.Length; i++)
                {
                    TryCopy(source.GetValue(i), type.GetElementType(), map, out object item);
                    array.SetValue(item, i);
                }
                result = array;
                return true;
            }
            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
            {
                IList list = (IList)Activator.CreateInstance(type);
                foreach (object item in (IList)value)
                {
                    TryCopy(item, type.GetGenericArguments()[0], map, out object copied);
                    list.Add(copied);
                }
                result = list;
                return true;
            }
            if (type.IsSerializable)
            {
                result = Activator.CreateInstance(type, true);
                CopyFields(value, result, type, map);
                return true;
            }
            return false;
        }

        /// <summary>Runs a coroutine on until it waits.</summary>
        internal static void Step(Coroutine co)
        {
            while (co.stack.Count > 0)
            {
                IEnumerator top = co.stack.Peek();
                if (!top.MoveNext())
                {
                    co.stack.Pop();
                    continue;
                }
                object current = top.Current;
                if (current is IEnumerator nested)
                {
                    co.stack.Push(nested);
                    continue;
                }
                co.waitFor = current;
                if (current is WaitForSeconds wait)
                {
                    co.resumeTime = time + wait.seconds;
                }
                return;
            }
            co.done = true;
            coroutines.Remove(co);
        }

        private static bool Ready(Coroutine co)
        {
            switch (co.waitFor)
            {
                case WaitForSeconds _:
                    return time >= co.resumeTime;
                case AsyncOperation op:
                    return op.isDone;
                case Coroutine other:
                    return other.done;
                default:
                    return true;
            }
        }

        private static List<Behaviour> LiveBehaviours()
        {
            List<Behaviour> list = new List<Behaviour>();
            foreach (GameObject go in objects.ToArray())
            {
                if (go.Live)
                {
                    list.AddRange(go.components.OfType<MonoBehaviour>().Where(b => b.enabled && b.awoken));
                }
            }
            return list;
        }

        internal static void Frame(float dt)
        {
            deltaTime = dt;
            time += dt;
            keysThisFrame.Clear();
            keysThisFrame.UnionWith(keysNextFrame);
            keysNextFrame.Clear();
            foreach (Behaviour b in LiveBehaviours())
            {
                if (!b.started && b)
                {
                    b.started = true;
                    Call(b, "Start");
                }
            }
            foreach (Behaviour b in LiveBehaviours())
            {
                if (b.started && b && b.enabled)
                {
                    Call(b, "Update");
                }
            }
            tweens?.Invoke();
            foreach (Coroutine co in coroutines.ToArray())
            {
                if (coroutines.Contains(co) && Ready(co))
                {
                    Step(co);
                }
            }
            foreach (AsyncOperation op in loads.ToArray())
            {
                op.Advance();
            }
            foreach (Behaviour b in LiveBehaviours())
            {
                if (b.started && b && b.enabled)
                {
                    Call(b, "LateUpdate");
                }
            }
            foreach (Object o in pendingDestroy.ToArray())
            {
                DestroyNow(o);
            }
            pendingDestroy.Clear();
            if (pendingScene != null)
            {
                string scene = pendingScene;
                pendingScene = null;
                LoadScene(scene);
            }
            keysThisFrame.Clear();
        }

        /// <summary>Destroys the scene's root objects but those kept on load, then builds the new scene.</summary>
        internal static void LoadScene(string name)
        {
            foreach (GameObject go in objects.ToArray())
            {
                if (!go.destroyed && go.transform.parent == null && !go.isAsset && !go.keepOnLoad)
                {
                    DestroyNow(go);
                }
            }
            activeScene = name;
            // A name with no registered build still unloads the scene and becomes the active
            // scene, unlike Unity's SceneManager.LoadScene, which logs an error and leaves the
            // current scene loaded.
            if (scenes.TryGetValue(name, out Action build))
            {
                AwakenAfter(build);
            }
        }
    }

    /// <summary>
    /// Not Unity API: the host's side of the stand-in, which the Unity player itself does and the
    /// game's code never calls. Tests and the example use it to run frames, build scenes and reset.
    /// </summary>
    public static class EngineHost
    {
        public static float FrameTime = 1f / 30f;

        public static void Frame()
        {
            World.Frame(FrameTime);
        }

        public static void Run(float seconds)
        {
            for (float t = 0; t < seconds - 0.0001f; t += FrameTime)
            {
                Frame();
            }
        }

        public static void RegisterScene(string name, Action build)
        {
            World.scenes[name] = build;
        }

        public static void LoadScene(string name)
        {
            World.LoadScene(name);
        }

        public static void PressKey(KeyCode key)
        {
            World.keysNextFrame.Add(key);
        }

        public static bool QuitRequested
        {
            get { return World.quitRequested; }
        }

        public static void RegisterResource(string path, Object obj)
        {
            World.resources[path] = obj;
        }

        /// <summary>A new object that is an asset (a prefab): not in the scene, no lifecycle.</summary>
        public static GameObject Prefab(string name)
        {
            GameObject go = new GameObject(name, typeof(RectTransform));
            go.isAsset = true;
            return go;
        }

        /// <summary>Throws the world away: no lifecycle calls, as when the player stops.</summary>
        public static void Reset()
        {
            foreach (GameObject go in World.objects)
            {
                go.destroyed = true;
                foreach (Component c in go.components)
                {
                    c.destroyed = true;
                }
            }
            World.objects.Clear();
            World.pendingDestroy.Clear();
            World.coroutines.Clear();
            World.scenes.Clear();
            World.resources.Clear();
            World.keysNextFrame.Clear();
            World.keysThisFrame.Clear();
            World.loads.Clear();
            World.tweens = null;
            World.deferred = null;
            World.activeScene = string.Empty;
            World.pendingScene = null;
            World.quitRequested = false;
            World.time = 0;
            World.deltaTime = 0;
            PlayerPrefs.prefs = null;
            GMGSDK.Reset();
        }
    }
}
