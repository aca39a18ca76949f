// Stand-in for the Unity player loop and UnityEngine.Time (Unity engine): fixed-length frames driven by the host.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public static class Time
    {
        public static float timeScale { get; set; } = 1;
        public static float deltaTime => EngineLoop.FrameTime * timeScale;
        public static float unscaledDeltaTime => EngineLoop.FrameTime;
        public static float fixedDeltaTime { get; set; } = EngineLoop.FrameTime;
        static double t, ut;
        public static float time => (float)t;
        public static float unscaledTime => (float)ut;
        internal static void Advance() { t += (double)EngineLoop.FrameTime * timeScale; ut += EngineLoop.FrameTime; }
        internal static void ResetClock() { t = ut = 0; frameCount = 0; timeScale = 1; }
        public static float realtimeSinceStartup => unscaledTime;
        public static int frameCount { get; internal set; }
    }

    // Stand-in only API: the host steps frames.
    public static class EngineLoop
    {
        public const float FrameTime = 1f / 60f;
        public static bool QuitRequested { get; internal set; }

        internal static readonly List<Component> components = new List<Component>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly List<Component> startQueue = new List<Component>();
        static readonly List<(Object obj, float at)> destroyQueue = new List<(Object, float)>();
        static readonly List<(GameObject go, bool deep)> deferred = new List<(GameObject, bool)>();
        static int deferDepth;
        internal static float levelLoadTime;

        public static void Step()
        {
            Time.frameCount++;
            SceneManagement.SceneManager.ProcessPendingLoad();
            RunStarts();
            Broadcast("FixedUpdate");
            foreach (var co in coroutines.ToArray()) if (co.WaitsForFixedUpdate) co.Advance();
            Broadcast("Update");
            foreach (var co in coroutines.ToArray()) if (co.Ready) co.Advance();
            Broadcast("LateUpdate");
            foreach (var co in coroutines.ToArray()) if (co.WaitsForEndOfFrame) co.Advance();
            coroutines.RemoveAll(c => c.done);
            ProcessDestroys();
            components.RemoveAll(c => c.destroyed);
            Time.Advance();
        }

        public static void Run(float seconds)
        {
            int frames = (int)MathF.Round(seconds / FrameTime);
            for (int i = 0; i < frames && !QuitRequested; i++) Step();
        }

        public static void Reset()
        {
            foreach (var go in GameObject.all.ToArray())
                if (!go.destroyed && go.transform.parent == null) go.DestroyNow();
            GameObject.all.Clear();
            components.Clear();
            coroutines.Clear();
            startQueue.Clear();
            destroyQueue.Clear();
            deferred.Clear();
            deferDepth = 0;
            levelLoadTime = 0;
            Time.ResetClock();
            QuitRequested = false;
            SceneManagement.SceneManager.ResetScenes();
            PlayerPrefs.ResetCache();
            Resources.ResetCache();
        }

        static void RunStarts()
        {
            while (startQueue.Count > 0)
            {
                var list = startQueue.ToArray();
                startQueue.Clear();
                foreach (var c in list)
                {
                    c.startQueued = false;
                    if (c.destroyed || c.started) continue;
                    if (!c.live) continue; // queued again when it becomes live
                    c.started = true;
                    var r = Call(c, "Start");
                    if (r is IEnumerator e && c is MonoBehaviour mb) mb.StartCoroutine(e);
                }
            }
        }

        static void Broadcast(string message)
        {
            foreach (var c in components.ToArray())
                if (c.live && c.started && !c.destroyed && Messages.Get(c.GetType(), message) != null) Call(c, message);
        }

        internal static void BroadcastAll(string message, object arg)
        {
            foreach (var c in components.ToArray())
                if (c.live && !c.destroyed) Send(c, message, arg);
        }

        internal static void Register(Component c) { components.Add(c); }

        // Scene builders and Instantiate defer Awake/OnEnable until they complete.
        internal static void BeginDefer() { deferDepth++; }
        internal static void EndDefer()
        {
            if (--deferDepth > 0) return;
            while (deferred.Count > 0)
            {
                var list = deferred.ToArray();
                deferred.Clear();
                foreach (var (go, deep) in list) Refresh(go, deep);
            }
        }

        // Brings every component's Awake/OnEnable/OnDisable state in line with activity.
        internal static void Refresh(GameObject go, bool deep)
        {
            if (go.destroyed) return;
            if (deferDepth > 0) { deferred.Add((go, deep)); return; }
            foreach (var c in go.components.ToArray()) Refresh(c);
            if (deep) foreach (var ch in go.transform.children.ToArray()) Refresh(ch.gameObject, true);
        }

        internal static void Refresh(Component c)
        {
            if (c.destroyed) return;
            if (deferDepth > 0) { deferred.Add((c.gameObject, false)); return; }
            if (!c.gameObject.activeInHierarchy)
            {
                if (c.live) { c.live = false; Call(c, "OnDisable"); }
                (c as MonoBehaviour)?.StopAllCoroutines();
                return;
            }
            if (!c.awoken) { c.awoken = true; Call(c, "Awake"); }
            if (c.destroyed) return;
            bool should = c.ShouldBeLive;
            if (should && !c.live)
            {
                c.live = true;
                Call(c, "OnEnable");
                if (!c.started && !c.startQueued) { c.startQueued = true; startQueue.Add(c); }
            }
            else if (!should && c.live) { c.live = false; Call(c, "OnDisable"); }
        }

        // Sends OnDisable to the hierarchy before it is destroyed.
        internal static void Deactivate(GameObject go)
        {
            foreach (var c in go.components.ToArray())
            {
                if (c.live) { c.live = false; Call(c, "OnDisable"); }
                (c as MonoBehaviour)?.StopAllCoroutines();
            }
            foreach (var ch in go.transform.children.ToArray()) Deactivate(ch.gameObject);
        }

        internal static void ScheduleDestroy(Object obj, float delay) { destroyQueue.Add((obj, Time.time + delay)); }

        static void ProcessDestroys()
        {
            var due = destroyQueue.FindAll(d => d.at <= Time.time + FrameTime * 0.5f);
            destroyQueue.RemoveAll(d => d.at <= Time.time + FrameTime * 0.5f);
            foreach (var d in due) if (!d.obj.destroyed) d.obj.DestroyNow();
        }

        internal static object Call(Object target, string message) => Send(target, message, null);

        // SendMessage-style call: a method with no parameter, or one parameter taking the value.
        internal static object Send(Object target, string message, object arg)
        {
            var m = Messages.Get(target.GetType(), message, arg);
            return m == null ? null : Invoke(m, target, m.GetParameters().Length == 0 ? null : new[] { arg });
        }

        static object Invoke(MethodInfo m, object target, object[] args)
        {
            try { return m.Invoke(target, args); }
            catch (TargetInvocationException e) { Debug.LogException(e.InnerException ?? e); return null; }
        }

        static class Messages
        {
            static readonly Dictionary<(Type, string), MethodInfo> cache = new Dictionary<(Type, string), MethodInfo>();
            const BindingFlags Flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

            public static MethodInfo Get(Type type, string name, object arg = null)
            {
                var key = (type, arg == null ? name : name + "/" + arg.GetType().FullName);
                if (cache.TryGetValue(key, out var m)) return m;
                for (var t = type; t != null && m == null; t = t.BaseType)
                    foreach (var mi in t.GetMethods(Flags))
                    {
                        if (mi.Name != name || mi.IsGenericMethodDefinition) continue;
                        var ps = mi.GetParameters();
                        if (ps.Length == 0 || (ps.Length == 1 && (arg == null ? !ps[0].ParameterType.IsValueType : ps[0].ParameterType.IsInstanceOfType(arg))))
                        {
                            if (m == null || ps.Length == 1) m = mi;
                        }
                    }
                return cache[key] = m;
            }
        }
    }
}
