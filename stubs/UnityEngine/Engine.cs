// Stand-in for the Unity host's player loop (not a Unity API): keeps the scene's objects, runs
// Awake, OnEnable, Start, Update, coroutines, Invoke, Destroy and scene loads frame by frame, and
// counts the scripts' exceptions. Unity is a host these machines lack.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        public const float FrameTime = 1f / 30f;
        public static readonly List<GameObject> Roots = new List<GameObject>();
        internal static readonly HashSet<GameObject> Kept = new HashSet<GameObject>();
        internal static readonly List<Coroutine> Coroutines = new List<Coroutine>();
        internal static readonly List<PendingInvoke> Invokes = new List<PendingInvoke>();
        static readonly List<(Object obj, float time)> Destroys = new List<(Object, float)>();
        static string s_PendingScene;

        /// <summary>The folder that holds Scenes/ and Resources/.</summary>
        public static string ContentRoot = AppContext.BaseDirectory;
        public static int ExceptionCount;
        public static int FrameCount;
        public static bool QuitRequested;
        public static string CurrentScene;
        public static event Action<string> SceneLoaded;

        internal class PendingInvoke { public MonoBehaviour Target; public string Method; public float Time; }

        /// <summary>Destroys every object, forgets all state and sets the clock to zero.</summary>
        public static void Reset()
        {
            foreach (GameObject go in Roots.ToList()) DestroyNow(go);
            Roots.Clear(); Kept.Clear(); Coroutines.Clear(); Invokes.Clear(); Destroys.Clear();
            s_PendingScene = null; CurrentScene = null;
            ExceptionCount = 0; FrameCount = 0; QuitRequested = false;
            Time.time = 0; Input.Clear();
            Resources.Cache.Clear();
        }

        public static IEnumerable<GameObject> AllActive()
        {
            foreach (GameObject root in Roots.ToList())
                foreach (GameObject go in Walk(root))
                    if (go.activeInHierarchy) yield return go;
        }
        static IEnumerable<GameObject> Walk(GameObject go)
        {
            yield return go;
            foreach (Transform c in go.transform.m_Children.ToList())
                foreach (GameObject g in Walk(c.gameObject)) yield return g;
        }

        internal static void Run(Action action)
        {
            try { action(); }
            catch (Exception e)
            {
                if (e is TargetInvocationException && e.InnerException != null) e = e.InnerException;
                ExceptionCount++;
                Console.WriteLine("Exception: " + e.GetType().Name + ": " + e.Message + "\n" + e.StackTrace);
            }
        }

        static readonly Dictionary<(Type, string), MethodInfo> s_Messages = new Dictionary<(Type, string), MethodInfo>();
        static void Message(Behaviour b, string name)
        {
            if (!(b is MonoBehaviour)) return;
            var key = (b.GetType(), name);
            if (!s_Messages.TryGetValue(key, out MethodInfo m))
                s_Messages[key] = m = FindMethod(b.GetType(), name, null, true);
            if (m != null) Run(() => m.Invoke(b, null));
        }

        /// <summary>A method by name at any visibility: one taking the value's type, or none.</summary>
        internal static MethodInfo FindMethod(Type type, string name, object value, bool noArgsOnly = false)
        {
            const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
            for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
            {
                MethodInfo none = null;
                foreach (MethodInfo m in t.GetMethods(flags).Where(m => m.Name == name))
                {
                    ParameterInfo[] ps = m.GetParameters();
                    if (ps.Length == 0) none = none ?? m;
                    else if (!noArgsOnly && ps.Length == 1 && Accepts(ps[0].ParameterType, value)) return m;
                }
                if (none != null) return none;
            }
            return null;
        }

        static bool Accepts(Type type, object value)
        {
            if (value == null) return !type.IsValueType;
            return type.IsInstanceOfType(value) || (type.IsPrimitive && value.GetType().IsPrimitive);
        }

        /// <summary>The arguments for a method found by FindMethod; a number is converted to the parameter's type.</summary>
        internal static object[] Args(MethodInfo m, object value)
        {
            ParameterInfo[] ps = m.GetParameters();
            if (ps.Length == 0) return null;
            Type type = ps[0].ParameterType;
            return new[] { value != null && type.IsPrimitive && !type.IsInstanceOfType(value) ? Convert.ChangeType(value, type) : value };
        }

        internal static void Awaken(Behaviour b)
        {
            if (!b.m_Awoken) { b.m_Awoken = true; Message(b, "Awake"); }
            if (b.enabled && !b.m_EnabledCalled && b.gameObject.activeInHierarchy && !b.m_Destroyed) Enable(b);
        }
        internal static void Enable(Behaviour b)
        {
            if (!b.m_Awoken) { Awaken(b); return; }
            b.m_EnabledCalled = true;
            Message(b, "OnEnable");
        }
        internal static void Disable(Behaviour b)
        {
            if (!b.m_EnabledCalled) return;
            b.m_EnabledCalled = false;
            Message(b, "OnDisable");
        }

        /// <summary>The object has just become active in the hierarchy.</summary>
        internal static void Activate(GameObject go)
        {
            foreach (Behaviour b in go.m_Components.OfType<Behaviour>().ToList())
                if (!b.m_Destroyed && go.activeInHierarchy) Awaken(b);
            foreach (Transform c in go.transform.m_Children.ToList())
                if (c.gameObject.m_ActiveSelf && go.activeInHierarchy) Activate(c.gameObject);
        }
        /// <summary>The object is about to become inactive in the hierarchy.</summary>
        internal static void Deactivate(GameObject go)
        {
            foreach (Transform c in go.transform.m_Children.ToList())
                if (c.gameObject.m_ActiveSelf) Deactivate(c.gameObject);
            foreach (Behaviour b in go.m_Components.OfType<Behaviour>().ToList())
            {
                StopCoroutines(b);
                Disable(b);
            }
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            var co = new Coroutine { Owner = owner, Routine = routine };
            Coroutines.Add(co);
            Advance(co);
            return co;
        }
        internal static void StopCoroutines(Behaviour owner)
        {
            foreach (Coroutine co in Coroutines.Where(c => c.Owner == owner)) co.Done = true;
        }
        /// <summary>Runs the coroutine to its next yield; WaitForSeconds wakes it that much later, anything else the next frame.</summary>
        static void Advance(Coroutine co)
        {
            bool more = false;
            try { more = co.Routine.MoveNext(); }
            catch (Exception e) { co.Done = true; Run(() => throw e); return; }
            if (!more) { co.Done = true; return; }
            // Unity makes a routine that yields a Coroutine wait until that one ends, and runs a
            // yielded IEnumerator as a nested routine. Here any value but WaitForSeconds just
            // resumes the caller next frame, and a yielded IEnumerator is never run.
            co.WakeTime = Time.time + (co.Routine.Current is WaitForSeconds w ? w.Seconds : FrameTime / 2);
        }

        internal static void QueueDestroy(Object obj, float time) => Destroys.Add((obj, time));

        internal static void DestroyNow(Object obj)
        {
            if (obj == null) return;
            if (obj is GameObject go)
            {
                if (go.activeInHierarchy) Deactivate(go);
                DestroyTree(go);
                Transform p = go.transform.m_Parent;
                if (p != null) p.m_Children.Remove(go.transform); else Roots.Remove(go);
                Kept.Remove(go);
            }
            else if (obj is Component c)
            {
                // Unity logs an error when asked to destroy a Transform; this stub returns with
                // nothing logged.
                if (c is Transform) return;
                if (c is Behaviour b)
                {
                    StopCoroutines(b);
                    if (c.gameObject.activeInHierarchy) Disable(b);
                    if (b.m_Awoken) Message(b, "OnDestroy");
                }
                c.m_Destroyed = true;
                c.gameObject.m_Components.Remove(c);
            }
            else obj.m_Destroyed = true;
        }
        static void DestroyTree(GameObject go)
        {
            foreach (Transform c in go.transform.m_Children.ToList()) DestroyTree(c.gameObject);
            foreach (Component c in go.m_Components.ToList())
            {
                if (c is Behaviour b)
                {
                    StopCoroutines(b);
                    if (b.m_Awoken) Message(b, "OnDestroy");
                    Invokes.RemoveAll(i => i.Target == b);
                }
                c.m_Destroyed = true;
            }
            go.m_Destroyed = true;
        }

        public static void LoadScene(string name) => s_PendingScene = name;

        /// <summary>Builds Scenes/NAME.layout at once, after removing every object not kept.</summary>
        public static void LoadSceneNow(string name)
        {
            s_PendingScene = null;
            foreach (GameObject go in Roots.ToList())
                if (!Kept.Contains(go)) DestroyNow(go);
            string file = Path.Combine(ContentRoot, "Scenes", name + ".layout");
            // Unity leaves the current scene in place when a scene can't be loaded. Here every
            // root not in Kept has already been destroyed above, so a missing layout leaves only
            // kept objects.
            if (!File.Exists(file)) { Debug.LogError("Scene '" + name + "' couldn't be loaded."); return; }
            CurrentScene = name;
            List<GameObject> roots = Layout.Build(File.ReadAllText(file), name);
            SceneLoaded?.Invoke(name);
            foreach (GameObject go in roots)
            {
                go.m_IsAsset = false;
                Roots.Add(go);
            }
            foreach (GameObject go in roots)
                if (go.activeInHierarchy) Activate(go);
        }

        /// <summary>Start for every enabled behaviour of an active object that has not started yet,
        /// the last in the hierarchy first, as Unity does with a loaded scene's objects.</summary>
        public static void StartPending()
        {
            bool any = true;
            while (any)
            {
                any = false;
                foreach (MonoBehaviour b in AllActive().Reverse().SelectMany(g => g.m_Components.OfType<MonoBehaviour>()).ToList())
                    if (!b.m_Started && b.enabled && !b.m_Destroyed && b.gameObject.activeInHierarchy)
                    {
                        b.m_Started = any = true;
                        Message(b, "Start");
                    }
            }
        }

        /// <summary>Runs one frame: Start, Update, Invoke, coroutines, Destroy, scene load.</summary>
        public static void Step()
        {
            FrameCount++;
            // Every frame lasts exactly FrameTime, so deltaTime and time follow the frame count,
            // unlike Unity, where they measure real elapsed time.
            Time.deltaTime = FrameTime;
            Time.time = FrameCount * FrameTime;
            StartPending();
            var behaviours = AllActive().SelectMany(g => g.m_Components.OfType<MonoBehaviour>()).ToList();
            foreach (MonoBehaviour b in behaviours)
                if (b.m_Started && b.enabled && !b.m_Destroyed && b.gameObject.activeInHierarchy) Message(b, "Update");

            foreach (PendingInvoke inv in Invokes.Where(i => i.Time <= Time.time).OrderBy(i => i.Time).ToList())
            {
                Invokes.Remove(inv);
                if (inv.Target == null || !inv.Target.gameObject) continue;
                MethodInfo m = FindMethod(inv.Target.GetType(), inv.Method, null, true);
                if (m == null) Debug.LogError("Trying to Invoke method: " + inv.Target.GetType().Name + "." + inv.Method + " couldn't be called.");
                else Run(() => m.Invoke(inv.Target, null));
            }

            foreach (Coroutine co in Coroutines.ToList())
                if (!co.Done && Time.time >= co.WakeTime) Advance(co);
            Coroutines.RemoveAll(c => c.Done);

            foreach (var d in Destroys.Where(d => d.time <= Time.time).ToList())
            {
                Destroys.Remove(d);
                DestroyNow(d.obj);
            }
            Input.Clear();
            if (s_PendingScene != null) LoadSceneNow(s_PendingScene);
        }
    }
}
