// Stand-in for the Unity engine's player loop and scene management: frames of 1/60 s, message dispatch by
// name (Awake, Start, Update, LateUpdate, OnGUI, OnDestroy), coroutines, Invoke, deferred Destroy, Instantiate
// and scene loading from the registered build settings. EngineHost is this stand-in's own host API.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine.Events;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    /// <summary>What the host program (the example, the tests) uses to drive the stand-in engine.</summary>
    public static class EngineHost
    {
        /// <summary>Adds a scene to the build settings; its build index is the order of registration.</summary>
        public static void AddScene(string name, Action build) => Engine.Scenes.Add((name, build));

        /// <summary>Starts the player afresh: every object goes, time restarts, then the scene loads.</summary>
        public static void Start(int sceneIndex)
        {
            foreach (GameObject go in Engine.Roots.ToArray()) Engine.DestroyNow(go);
            Engine.Pending.Clear(); Engine.Coroutines.Clear(); Engine.Invokes.Clear();
            LeanTween.Reset();
            SceneManager.Reset();
            Time.Reset();
            Input.m_Keys.Clear(); Input.m_Pressed = Input.m_WasPressed = false;
            AudioLog.Clear();
            QuitRequested = false;
            Engine.LoadNow(sceneIndex);
        }

        public static void Frame(int count = 1)
        {
            for (int i = 0; i < count; i++) Engine.Step();
        }

        /// <summary>The key counts as pressed down in the next frame.</summary>
        public static void Press(KeyCode key) => Input.m_Keys.Add(key);

        public static void Mouse(float x, float y, bool pressed)
        {
            Input.mousePosition = new Vector3(x, y, 0);
            Input.m_Pressed = pressed;
        }

        /// <summary>A prefab asset: outside every scene, never updated nor destroyed by a scene load.</summary>
        public static GameObject Prefab(string name)
        {
            var go = new GameObject(name) { m_Asset = true };
            Engine.Roots.Remove(go);
            return go;
        }

        public static bool QuitRequested { get; internal set; }

        /// <summary>Each sound that started, as "name volume", in order.</summary>
        public static readonly List<string> AudioLog = new List<string>();

        /// <summary>The GUI labels drawn in the last frame.</summary>
        public static IReadOnlyList<string> Labels => Engine.Labels;
    }

    internal static class Engine
    {
        internal static readonly List<(string name, Action build)> Scenes = new List<(string, Action)>();
        internal static readonly List<GameObject> Roots = new List<GameObject>();
        internal static readonly List<Object> Pending = new List<Object>();
        internal static readonly List<Coroutine> Coroutines = new List<Coroutine>();
        internal static readonly List<(MonoBehaviour owner, string method, double due)> Invokes = new List<(MonoBehaviour, string, double)>();
        internal static List<string> Labels = new List<string>();
        internal static int ActiveScene = -1, SceneToLoad = -1;
        static bool building;
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

        internal static Component Attach(GameObject go, Type type)
        {
            var c = (Component)Activator.CreateInstance(type, true);
            c.m_GameObject = go;
            go.m_Components.Add(c);
            return c;
        }

        static bool IsAsset(GameObject go) => go.transform.root.gameObject.m_Asset;

        internal static bool Alive(Behaviour b) =>
            !b.m_Marked && !b.m_Destroyed && b.enabled && b.gameObject.activeInHierarchy;

        internal static void AwakeIfReady(Component c)
        {
            // A disabled component is skipped here because Alive requires enabled, unlike Unity,
            // which calls Awake on a disabled script as long as its object is active.
            if (building || c.m_Awoken || !(c is Behaviour b) || !Alive(b) || IsAsset(c.gameObject)) return;
            c.m_Awoken = true;
            if (c is MonoBehaviour m) Call(m, "Awake");
        }

        internal static void AwakeTree(GameObject go)
        {
            if (building || !go.activeInHierarchy) return;
            foreach (Component c in go.m_Components.ToArray()) AwakeIfReady(c);
            foreach (Transform child in go.transform.m_Children.ToArray()) AwakeTree(child.gameObject);
        }

        internal static object Call(MonoBehaviour b, string name)
        {
            Type type = b.GetType();
            if (!methods.TryGetValue((type, name), out MethodInfo m))
            {
                for (Type t = type; m == null && t != typeof(MonoBehaviour); t = t.BaseType)
                    m = t.GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
                methods[(type, name)] = m;
            }
            if (m == null) return null;
            try
            {
                return m.Invoke(b, null);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException);
                return null;
            }
        }

        internal static void MarkDestroyed(Object obj)
        {
            if (obj is null || obj.m_Destroyed || obj.m_Marked) return;
            Mark(obj);
            Pending.Add(obj);
        }

        static void Mark(Object obj)
        {
            obj.m_Marked = true;
            if (!(obj is GameObject go)) return;
            foreach (Component c in go.m_Components) c.m_Marked = true;
            foreach (Transform child in go.transform.m_Children) Mark(child.gameObject);
        }

        internal static void DestroyNow(Object obj)
        {
            if (obj is null || obj.m_Destroyed) return;
            if (obj is GameObject go)
            {
                foreach (Transform child in go.transform.m_Children.ToArray()) DestroyNow(child.gameObject);
                go.transform.parent?.m_Children.Remove(go.transform);
                Roots.Remove(go);
                foreach (Component c in go.m_Components.ToArray()) DestroyNow(c);
                go.m_Destroyed = true;
                return;
            }
            var comp = (Component)obj;
            if (comp.m_Awoken && comp is MonoBehaviour b) Call(b, "OnDestroy");
            comp.m_Destroyed = true;
            if (!(comp is Transform)) comp.gameObject.m_Components.RemoveAll(c => ReferenceEquals(c, comp));
            Coroutines.RemoveAll(c => ReferenceEquals(c.m_Owner, comp));
            Invokes.RemoveAll(i => ReferenceEquals(i.owner, comp));
        }

        internal static GameObject FindActive(string name)
        {
            foreach (GameObject go in All())
                if (go.name == name && go.activeInHierarchy) return go;
            return null;
        }

        internal static List<GameObject> All()
        {
            var list = new List<GameObject>();
            void Walk(Transform t) { list.Add(t.gameObject); foreach (Transform c in t.m_Children) Walk(c); }
            foreach (GameObject root in Roots) Walk(root.transform);
            return list;
        }

        internal static Object Clone(Object original, Transform parent, (Vector3 pos, Quaternion rot)? pose)
        {
            var source = original as GameObject ?? ((Component)original).gameObject;
            var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            GameObject Build(GameObject src, Transform p)
            {
                var dst = new GameObject(src.name) { m_Active = src.m_Active };
                map[src] = dst;
                map[src.transform] = dst.transform;
                if (!(p is null)) dst.transform.SetParent(p, false);
                dst.transform.m_LocalPosition = src.transform.m_LocalPosition;
                dst.transform.m_LocalRotation = src.transform.m_LocalRotation;
                dst.transform.m_LocalScale = src.transform.m_LocalScale;
                foreach (Component c in src.m_Components)
                    if (!(c is Transform) && !c.m_Destroyed) map[c] = Attach(dst, c.GetType());
                foreach (Transform child in src.transform.m_Children) Build(child.gameObject, dst.transform);
                return dst;
            }
            GameObject clone = Build(source, parent);
            clone.name = source.name + "(Clone)";
            object Map(object v)
            {
                switch (v)
                {
                    case Object o: return map.TryGetValue(o, out object m) ? m : o;
                    case UnityEventBase e: return e.Clone(Map);
                    case Array a when typeof(Object).IsAssignableFrom(a.GetType().GetElementType()):
                        var copy = (Array)a.Clone();
                        for (int i = 0; i < copy.Length; i++) copy.SetValue(Map(copy.GetValue(i)), i);
                        return copy;
                    case IList l when v.GetType().IsGenericType && typeof(Object).IsAssignableFrom(v.GetType().GetGenericArguments()[0]):
                        var list = (IList)Activator.CreateInstance(v.GetType());
                        foreach (object item in l) list.Add(Map(item));
                        return list;
                    default: return v;
                }
            }
            foreach (KeyValuePair<object, object> pair in new List<KeyValuePair<object, object>>(map))
            {
                if (!(pair.Key is Component c) || c is Transform) continue;
                // Every instance field is copied here, private and non-serialized ones included,
                // and a reference that is not a mapped object, an object array or list, or an
                // event is shared with the original; Unity's Instantiate copies only serialized
                // fields and copies serializable classes and lists by value.
                for (Type t = c.GetType(); t != typeof(Component); t = t.BaseType)
                    foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                        f.SetValue(pair.Value, Map(f.GetValue(c)));
            }
            if (pose.HasValue)
            {
                clone.transform.position = pose.Value.pos;
                clone.transform.rotation = pose.Value.rot;
            }
            AwakeTree(clone);
            return (Object)map[original];
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            var c = new Coroutine { m_Owner = owner, m_Frame = Time.frameCount };
            c.m_Stack.Push(routine);
            Advance(c);
            if (!c.m_Done) Coroutines.Add(c);
            return c;
        }

        static void Advance(Coroutine c)
        {
            while (c.m_Stack.Count > 0)
            {
                IEnumerator top = c.m_Stack.Peek();
                if (!top.MoveNext()) { c.m_Stack.Pop(); continue; }
                switch (top.Current)
                {
                    case IEnumerator nested: c.m_Stack.Push(nested); continue;
                    case WaitForSeconds w: c.m_WaitUntil = Time.m_Time + w.m_Seconds; return;
                    // Any other yielded value, a Coroutine or a custom yield instruction included,
                    // waits just one frame here; Unity waits for the yielded coroutine to finish
                    // or for the instruction's condition.
                    default: return;
                }
            }
            c.m_Done = true;
        }

        internal static void Step()
        {
            Time.Advance();
            Input.BeginFrame();
            var all = new List<MonoBehaviour>();
            var sources = new List<AudioSource>();
            foreach (GameObject go in All())
                foreach (Component c in go.m_Components)
                {
                    if (c is MonoBehaviour m && Alive(m) && m.m_Awoken) all.Add(m);
                    if (c is AudioSource s && Alive(s)) sources.Add(s);
                }
            foreach (MonoBehaviour b in all)
                if (!b.m_Started && Alive(b))
                {
                    b.m_Started = true;
                    if (Call(b, "Start") is IEnumerator routine) StartCoroutine(b, routine);
                }
            foreach (MonoBehaviour b in all)
                if (b.m_Started && Alive(b)) Call(b, "Update");
            foreach (var inv in Invokes.ToArray())
                if (inv.due <= Time.m_Time + 1e-6 && Invokes.Remove(inv) && !inv.owner.m_Marked && !inv.owner.m_Destroyed)
                    Call(inv.owner, inv.method);
            foreach (Coroutine c in Coroutines.ToArray())
            {
                // Disabling the owning component ends its coroutines here, since Alive checks
                // enabled; in Unity disabling the script does not stop them, only deactivating or
                // destroying its object does.
                if (!Alive(c.m_Owner)) { Coroutines.Remove(c); continue; }
                if (c.m_Frame == Time.frameCount || c.m_WaitUntil > Time.m_Time + 1e-6) continue;
                c.m_WaitUntil = 0;
                Advance(c);
                if (c.m_Done) Coroutines.Remove(c);
            }
            LeanTween.Update(Time.unscaledDeltaTime);
            foreach (AudioSource s in sources) s.Advance(Time.unscaledDeltaTime);
            foreach (MonoBehaviour b in all)
                if (b.m_Started && Alive(b)) Call(b, "LateUpdate");
            Labels = new List<string>();
            // OnGUI runs once per frame here, after the label list is emptied; Unity may call it
            // several times a frame, once for each GUI event such as layout and repaint.
            foreach (MonoBehaviour b in all)
                if (b.m_Started && Alive(b)) Call(b, "OnGUI");
            foreach (Object o in Pending.ToArray()) DestroyNow(o);
            Pending.Clear();
            if (SceneToLoad >= 0) LoadNow(SceneToLoad);
            Input.EndFrame();
        }

        internal static void LoadNow(int index)
        {
            SceneToLoad = -1;
            foreach (GameObject go in Roots.ToArray())
                if (!go.m_Keep) DestroyNow(go);
            var before = new HashSet<GameObject>(Roots, ReferenceEqualityComparer.Instance);
            ActiveScene = index;
            building = true;
            try { Scenes[index].build(); }
            finally { building = false; }
            foreach (GameObject go in Roots.ToArray())
                if (!before.Contains(go)) AwakeTree(go);
            SceneManager.RaiseLoaded(SceneManager.GetActiveScene());
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode { Single, Additive }

    public struct Scene
    {
        public int buildIndex { get; internal set; }
        public string name { get; internal set; }

        /// <summary>
        /// Objects that a load keeps (m_Keep) stay in Roots, so they come back with the scene's own
        /// roots; in Unity they move to a separate scene and the active scene's list leaves them
        /// out.
        /// </summary>
        public GameObject[] GetRootGameObjects() => Engine.Roots.ToArray();
    }

    public static class SceneManager
    {
        public static event UnityAction<Scene, LoadSceneMode> sceneLoaded;

        internal static void Reset() => sceneLoaded = null;
        internal static void RaiseLoaded(Scene scene) => sceneLoaded?.Invoke(scene, LoadSceneMode.Single);

        public static Scene GetActiveScene() =>
            new Scene { buildIndex = Engine.ActiveScene, name = Engine.Scenes[Engine.ActiveScene].name };

        /// <summary>The scene loads at the end of the frame.</summary>
        public static void LoadScene(int sceneBuildIndex)
        {
            if (sceneBuildIndex < 0 || sceneBuildIndex >= Engine.Scenes.Count)
                Debug.LogError("Scene with build index " + sceneBuildIndex + " couldn't be loaded");
            else
                Engine.SceneToLoad = sceneBuildIndex;
        }

        public static void LoadScene(string sceneName)
        {
            int index = Engine.Scenes.FindIndex(s => s.name == sceneName);
            if (index < 0) Debug.LogError("Scene '" + sceneName + "' couldn't be loaded");
            else LoadScene(index);
        }
    }
}
