// Stand-in for UnityEngine.SceneManagement and AsyncOperation. Scenes are built by code: the host registers
// a builder per scene name (RegisterBuilder, the stand-in's own API); a load takes effect at the end of the frame.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class AsyncOperation : YieldInstruction
    {
        public float progress;
        public bool isDone;
        public bool allowSceneActivation = true;
        internal string sceneName;

        internal override bool IsDone { get { return isDone; } }
    }
}

namespace UnityEngine.Events
{
    public delegate void UnityAction<T0, T1>(T0 arg0, T1 arg1);
}

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode { Single, Additive }

    public struct Scene
    {
        public string name { get; internal set; }

        /// <summary>The scene's top-level objects (not those kept by DontDestroyOnLoad).</summary>
        public GameObject[] GetRootGameObjects()
        {
            return FrameLoop.roots.FindAll(g => !g.keepOnLoad && !g.destroyed).ToArray();
        }
    }

    public static class SceneManager
    {
        static readonly Dictionary<string, Action> builders = new Dictionary<string, Action>();
        static string active = "", pending;
        static AsyncOperation loadingAsync;

        public static void RegisterBuilder(string name, Action build) { builders[name] = build; }

        /// <summary>Raised once a loaded scene's objects are awake, before their Start.</summary>
        public static event Events.UnityAction<Scene, LoadSceneMode> sceneLoaded;

        public static Scene GetActiveScene() { return new Scene { name = active }; }

        public static void LoadScene(string sceneName) { pending = sceneName; }

        /// <summary>Loads over a few frames; progress stops at 0.9 until allowSceneActivation.</summary>
        public static AsyncOperation LoadSceneAsync(string sceneName, LoadSceneMode mode)
        {
            loadingAsync = new AsyncOperation { sceneName = sceneName };
            return loadingAsync;
        }

        internal static void Progress()
        {
            if (loadingAsync == null) return;
            loadingAsync.progress = Math.Min(0.9f, loadingAsync.progress + 0.3f);
            if (loadingAsync.progress >= 0.9f && loadingAsync.allowSceneActivation) pending = loadingAsync.sceneName;
        }

        internal static void LoadPending()
        {
            if (pending == null) return;
            string name = pending;
            pending = null;
            Action build;
            if (!builders.TryGetValue(name, out build))
            {
                Debug.LogError("Scene '" + name + "' has no builder");
                return;
            }
            foreach (GameObject root in FrameLoop.roots.ToArray())
                if (!root.keepOnLoad) FrameLoop.DestroyNow(root);
            active = name;
            FrameLoop.loading++;
            try { build(); }
            finally { FrameLoop.loading--; }
            if (loadingAsync != null && loadingAsync.sceneName == name)
            {
                loadingAsync.progress = 1f;
                loadingAsync.isDone = true;
                loadingAsync = null;
            }
            FrameLoop.WakeAll();
            if (sceneLoaded != null) sceneLoaded(GetActiveScene(), LoadSceneMode.Single);
        }
    }
}
