// Stand-in for UnityEngine.SceneManagement (Unity engine): scenes are builder delegates registered by the host.
using System;
using System.Collections.Generic;

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode { Single, Additive }

    public struct Scene
    {
        internal int index;
        public string name => index >= 0 && index < SceneManager.scenes.Count ? SceneManager.scenes[index].name : (index == -2 ? "DontDestroyOnLoad" : null);
        public static bool operator ==(Scene a, Scene b) => a.index == b.index;
        public static bool operator !=(Scene a, Scene b) => a.index != b.index;
        public override bool Equals(object o) => o is Scene s && s.index == index;
        public override int GetHashCode() => index;
    }

    public static class SceneManager
    {
        internal static readonly List<(string name, Action build)> scenes = new List<(string, Action)>();
        internal static int activeIndex = -1;
        static int pending = -1;


        // Stand-in only API: registration order is the build index.
        public static void RegisterScene(string name, Action build)
        {
            int i = scenes.FindIndex(s => s.name == name);
            if (i >= 0) scenes[i] = (name, build); else scenes.Add((name, build));
        }

        public static Scene GetActiveScene() => new Scene { index = activeIndex };

        public static void LoadScene(string name, LoadSceneMode mode = LoadSceneMode.Single)
        {
            int i = scenes.FindIndex(s => s.name == name);
            if (i < 0) { Debug.LogError($"Scene '{name}' couldn't be loaded because it has not been added to the build settings"); return; }
            pending = i;
        }
        public static void LoadScene(int sceneBuildIndex, LoadSceneMode mode = LoadSceneMode.Single)
        {
            if (sceneBuildIndex < 0 || sceneBuildIndex >= scenes.Count) { Debug.LogError($"Scene index {sceneBuildIndex} not in build settings"); return; }
            pending = sceneBuildIndex;
        }

        internal static void ProcessPendingLoad()
        {
            if (pending < 0) return;
            int i = pending;
            pending = -1;
            foreach (var go in GameObject.all.ToArray())
                if (!go.destroyed && go.transform.parent == null && !go.dontDestroy) go.DestroyNow();
            activeIndex = i;
            EngineLoop.levelLoadTime = Time.time;
            EngineLoop.BeginDefer();
            try { scenes[i].build(); }
            finally { EngineLoop.EndDefer(); }
            EngineLoop.BroadcastAll("OnLevelWasLoaded", i);
        }

        internal static void ResetScenes()
        {
            activeIndex = -1;
            pending = -1;
        }
    }
}
