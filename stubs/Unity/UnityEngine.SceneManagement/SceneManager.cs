// Stand-in for UnityEngine.SceneManagement (Unity engine), for running without Unity: scenes are built by
// the actions the host registers with Host.RegisterScene.
using System.Collections.Generic;

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode { Single, Additive }

    public struct Scene
    {
        internal int m_handle;
        public string name => SceneManager.s_names.TryGetValue(m_handle, out string n) ? n : null;
        public bool isLoaded => SceneManager.s_loaded.Contains(m_handle);
    }

    /// <summary>Loads happen at the end of the frame (Host.Step); Single mode destroys what is not DontDestroyOnLoad.</summary>
    public static class SceneManager
    {
        internal static readonly Dictionary<int, string> s_names = new();
        internal static readonly HashSet<int> s_loaded = new();
        static int s_active, s_next;

        static SceneManager() => Reset();

        public static Scene GetActiveScene() => new Scene { m_handle = s_active };

        public static void LoadScene(string sceneName) => LoadScene(sceneName, LoadSceneMode.Single);
        public static void LoadScene(string sceneName, LoadSceneMode mode) => LoadSceneAsync(sceneName, mode);

        /// <summary>Null (and an error logged) for a scene the host did not register.</summary>
        public static AsyncOperation LoadSceneAsync(string sceneName, LoadSceneMode mode = LoadSceneMode.Single)
        {
            if (sceneName == null || !Host.s_scenes.ContainsKey(sceneName))
            {
                Debug.LogError("Scene '" + sceneName + "' couldn't be loaded because it has not been added to the build settings or the AssetBundle has not been loaded.");
                return null;
            }
            var op = new AsyncOperation();
            Host.s_sceneLoads.Add((sceneName, mode, op));
            return op;
        }

        internal static void Loaded(string sceneName, LoadSceneMode mode)
        {
            int handle = ++s_next;
            s_names[handle] = sceneName;
            if (mode == LoadSceneMode.Single)
            {
                s_loaded.Clear();
                s_active = handle;
            }
            s_loaded.Add(handle);
        }

        /// <summary>Back to the untitled start scene.</summary>
        internal static void Reset()
        {
            s_names.Clear();
            s_loaded.Clear();
            s_active = s_next = 1;
            s_names[1] = "";
            s_loaded.Add(1);
        }
    }
}
