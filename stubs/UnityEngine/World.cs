// Stand-in for the Unity engine's player loop, written for this project (not Unity's code): one static
// world of GameObjects that the host and the tests step frame by frame and clear between runs.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>The host's entry into the engine stand-in (not part of Unity's API).</summary>
    public static class World
    {
        internal static readonly List<GameObject> all = new List<GameObject>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly List<(MonoBehaviour owner, string method, double at)> invokes = new List<(MonoBehaviour, string, double)>();
        static readonly List<(Object target, double at)> destroys = new List<(Object, double)>();
        static readonly List<Action> laters = new List<Action>();
        static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        static string pendingScene;
        internal static bool loading;
        /// <summary>Scaled seconds since the world was cleared.</summary>
        public static double time;
        /// <summary>Real seconds since the world was cleared (sounds play in real time).</summary>
        public static double realTime;
        public static int frame;
        /// <summary>Every error logged (Debug.LogError and exceptions thrown inside messages).</summary>
        public static readonly List<string> Errors = new List<string>();

        public static void RegisterScene(string name, Action builder) { scenes[name] = builder; }

        /// <summary>Destroys every object not kept by DontDestroyOnLoad, then builds and awakens the scene.</summary>
        public static void Load(string name)
        {
            foreach (var go in all.Where(g => g.transform.parent == null && !g.kept).ToList()) DestroyNow(go);
            loading = true;
            var before = new HashSet<GameObject>(all);
            try { scenes[name](); }
            finally { loading = false; }
            foreach (var go in all.Where(g => g.transform.parent == null && !before.Contains(g)).ToList()) Activate(go);
        }

        internal static void LoadLater(string name) { pendingScene = name; }

        /// <summary>Runs one frame of dt real seconds: Start, Update, coroutines, invokes, tweens, destroys, scene loads.</summary>
        public static void Step(float dt)
        {
            frame++;
            realTime += dt;
            Time.deltaTime = dt * Time.timeScale;
            time += Time.deltaTime;
            var live = Behaviours().ToList();
            foreach (var b in live) if (!b.started && b.Running) { b.started = true; Call(b, "Start"); }
            foreach (var b in live) if (b.started && b.Running) Call(b, "Update");
            foreach (var c in coroutines.ToList())
                if (!c.done && (c.waitFrame ? frame >= c.resumeFrame : time >= c.resumeAt)) c.Advance();
            coroutines.RemoveAll(c => c.done);
            foreach (var a in laters.ToList()) { laters.Remove(a); a(); }
            while (true)
            {
                var due = invokes.Where(i => i.at <= time).OrderBy(i => i.at).FirstOrDefault();
                if (due.owner is null) break;
                invokes.Remove(due);
                if (due.owner != null) Call(due.owner, due.method, true);
            }
            DG.Tweening.DOTween.Step(Time.deltaTime);
            foreach (var d in destroys.Where(d => d.at <= time).ToList()) { destroys.Remove(d); DestroyNow(d.target); }
            if (pendingScene != null) { var s = pendingScene; pendingScene = null; Load(s); }
        }

        /// <summary>Steps frames of 1/60 s until the given real seconds have passed.</summary>
        public static void Run(float seconds)
        {
            for (float t = 0; t < seconds - 1e-4f; t += 1f / 60) Step(1f / 60);
        }

        /// <summary>Empties the world entirely: objects, coroutines, invokes, tweens, clocks and errors.</summary>
        public static void Clear()
        {
            foreach (var go in all.ToList()) { go.destroyed = true; foreach (var c in go.comps) c.destroyed = true; }
            all.Clear(); coroutines.Clear(); invokes.Clear(); destroys.Clear(); laters.Clear(); Errors.Clear();
            DG.Tweening.DOTween.KillAll();
            pendingScene = null; loading = false;
            time = realTime = 0; frame = 0;
            Time.timeScale = 1; Time.deltaTime = 0;
        }

        static IEnumerable<Behaviour> Behaviours()
        {
            foreach (var go in all.ToList())
                if (go.activeInHierarchy)
                    foreach (var c in go.comps.ToList()) if (c is Behaviour b) yield return b;
        }

        /// <summary>Runs the action in the next frame (work that a device finishes later, such as loading an ad).</summary>
        internal static void Later(Action action) { laters.Add(action); }

        internal static void Invoke(MonoBehaviour owner, string method, float delay) { invokes.Add((owner, method, time + delay)); }

        internal static void Destroy(Object target, float delay)
        {
            if (!(target is null)) destroys.Add((target, time + Math.Max(0, delay)));
        }

        internal static void Call(Behaviour b, string name, bool required = false)
        {
            var key = (b.GetType(), name);
            if (!methods.TryGetValue(key, out var m))
            {
                for (var t = b.GetType(); t != null && m == null; t = t.BaseType)
                    m = t.GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
                methods[key] = m;
            }
            if (m == null) { if (required) Debug.LogError("Trying to Invoke method: " + b.GetType().Name + "." + name + " couldn't be called."); return; }
            try { m.Invoke(b, null); }
            catch (TargetInvocationException e) { LogException(e.InnerException); }
        }

        internal static void LogException(Exception e) { Debug.LogError(e.GetType().Name + ": " + e.Message + "\n" + e.StackTrace); }

        /// <summary>Awake and OnEnable for an object that became active in the hierarchy, parents before children.</summary>
        internal static void Activate(GameObject go)
        {
            if (!go.activeInHierarchy) return;
            foreach (var c in go.comps.ToList())
            {
                if (c is Behaviour b && !b.destroyed && go.activeInHierarchy) Wake(b);
            }
            foreach (var child in go.transform.children.ToList()) Activate(child.gameObject);
        }

        /// <summary>Awake the first time, then OnEnable when enabled.</summary>
        internal static void Wake(Behaviour b)
        {
            if (!b.awoken) { b.awoken = true; Call(b, "Awake"); }
            Enable(b);
        }

        internal static void Enable(Behaviour b)
        {
            if (b.enabled && !b.enabledCalled && b.gameObject.activeInHierarchy) { b.enabledCalled = true; Call(b, "OnEnable"); }
        }

        /// <summary>OnDisable for an object that left the hierarchy, parents before children; its coroutines stop.</summary>
        internal static void Deactivate(GameObject go)
        {
            foreach (var c in go.comps.ToList()) if (c is Behaviour b) Disable(b);
            foreach (var child in go.transform.children.ToList()) Deactivate(child.gameObject);
        }

        internal static void Disable(Behaviour b)
        {
            if (b is MonoBehaviour mb) foreach (var c in coroutines) if (c.owner == (object)mb) c.done = true;
            if (b.enabledCalled) { b.enabledCalled = false; Call(b, "OnDisable"); }
        }

        internal static void DestroyNow(Object target)
        {
            if (target is GameObject go)
            {
                if (go.destroyed) return;
                Deactivate(go);
                foreach (var child in go.transform.children.ToList()) DestroyNow(child.gameObject);
                go.transform.SetParentQuiet(null);
                foreach (var c in go.comps) c.destroyed = true;
                go.destroyed = true;
                all.Remove(go);
            }
            else if (target is Component c && !c.destroyed)
            {
                if (c is Behaviour b) Disable(b);
                c.destroyed = true;
                c.gameObject.comps.Remove(c);
            }
        }
    }
}
