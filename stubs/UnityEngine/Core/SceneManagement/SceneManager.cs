// Stand-in for UnityEngine.SceneManagement.SceneManager (Unity engine): scene loads done by the loop at the next frame.
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine.SceneManagement
{
    /// <summary>
    /// Loads scenes: a load happens at the start of the next Engine.Frame. Single mode destroys every root
    /// object not kept by DontDestroyOnLoad, raises sceneUnloaded for the old scenes, makes the new scene
    /// active and raises sceneLoaded. Scenes are not read from files, so a new scene holds nothing.
    /// </summary>
    public static class SceneManager
    {
        internal const int DontDestroyOnLoadHandle = -1;

        private sealed class SceneData
        {
            public int BuildIndex;
            public string Name;
            public bool Loaded;
        }

        private sealed class PendingLoad
        {
            public int BuildIndex;
            public string Name;
            public LoadSceneMode Mode;
            public AsyncOperation Operation;
        }

        private static readonly Dictionary<int, SceneData> s_scenes = new Dictionary<int, SceneData>();
        private static readonly List<int> s_loaded = new List<int>();
        private static readonly List<PendingLoad> s_pending = new List<PendingLoad>();
        private static int s_activeHandle;
        private static int s_nextHandle;

        /// <summary>Stand-in only: the build settings' scene list (index → name) that a host may set.</summary>
        public static string[] BuildScenes = new string[0];

        public static event UnityAction<Scene, LoadSceneMode> sceneLoaded;

        public static event UnityAction<Scene> sceneUnloaded;

        public static Scene GetActiveScene()
        {
            EnsureStarted();
            return new Scene(s_activeHandle);
        }

        public static void LoadScene(int sceneBuildIndex)
        {
            LoadScene(sceneBuildIndex, LoadSceneMode.Single);
        }

        public static void LoadScene(int sceneBuildIndex, LoadSceneMode mode)
        {
            Queue(sceneBuildIndex, mode);
        }

        public static AsyncOperation LoadSceneAsync(int sceneBuildIndex, LoadSceneMode mode)
        {
            return Queue(sceneBuildIndex, mode) ? s_pending[s_pending.Count - 1].Operation : null;
        }

        private static bool Queue(int buildIndex, LoadSceneMode mode)
        {
            EnsureStarted();
            string[] build = BuildScenes ?? new string[0];
            // When BuildScenes is empty, this stub accepts any non-negative index and gives the
            // new scene an empty name, whereas Unity refuses any index that is not in the build
            // settings.
            if (build.Length > 0 && (buildIndex < 0 || buildIndex >= build.Length))
            {
                Debug.LogError("Scene with build index: " + buildIndex + " couldn't be loaded because it has not been added to the build settings.");
                return false;
            }
            else if (buildIndex < 0)
            {
                Debug.LogError("Scene with build index: " + buildIndex + " couldn't be loaded.");
                return false;
            }
            s_pending.Add(new PendingLoad
            {
                BuildIndex = buildIndex,
                Name = buildIndex < build.Length ? build[buildIndex] : string.Empty,
                Mode = mode,
                Operation = new AsyncOperation(),
            });
            return true;
        }

        /// <summary>Called by the loop at the start of a frame: performs the queued loads in order.</summary>
        internal static void ProcessPendingLoads()
        {
            while (s_pending.Count > 0)
            {
                PendingLoad load = s_pending[0];
                s_pending.RemoveAt(0);
                Perform(load);
            }
        }

        private static void Perform(PendingLoad load)
        {
            EnsureStarted();
            if (load.Mode == LoadSceneMode.Single)
            {
                foreach (GameObject go in Engine.LiveGameObjects())
                {
                    if (!go._isDestroyed && ReferenceEquals(go.transform.parent, null) && go._sceneHandle != DontDestroyOnLoadHandle)
                    {
                        Engine.DestroyNow(go);
                    }
                }
                int[] old = s_loaded.ToArray();
                s_loaded.Clear();
                foreach (int handle in old)
                {
                    s_scenes[handle].Loaded = false;
                    sceneUnloaded?.Invoke(new Scene(handle));
                }
            }
            int newHandle = AddScene(load.BuildIndex, load.Name);
            if (load.Mode == LoadSceneMode.Single)
            {
                // This stub raises no activeSceneChanged event when the active scene switches,
                // unlike Unity, which raises it after a Single load.
                s_activeHandle = newHandle;
                Time.MarkLevelLoaded();
            }
            sceneLoaded?.Invoke(new Scene(newHandle), load.Mode);
            load.Operation.Complete();
        }

        private static int AddScene(int buildIndex, string name)
        {
            int handle = ++s_nextHandle;
            s_scenes[handle] = new SceneData { BuildIndex = buildIndex, Name = name, Loaded = true };
            s_loaded.Add(handle);
            return handle;
        }

        private static void EnsureStarted()
        {
            if (s_loaded.Count == 0 && s_activeHandle == 0)
            {
                string[] build = BuildScenes ?? new string[0];
                s_scenes[DontDestroyOnLoadHandle] = new SceneData { BuildIndex = -1, Name = "DontDestroyOnLoad", Loaded = true };
                s_activeHandle = AddScene(0, build.Length > 0 ? build[0] : string.Empty);
            }
        }

        internal static int ActiveSceneHandle
        {
            get
            {
                EnsureStarted();
                return s_activeHandle;
            }
        }

        internal static string NameOf(int handle)
        {
            SceneData data;
            return s_scenes.TryGetValue(handle, out data) ? data.Name : null;
        }

        internal static int BuildIndexOf(int handle)
        {
            SceneData data;
            return s_scenes.TryGetValue(handle, out data) ? data.BuildIndex : -1;
        }

        internal static bool IsLoaded(int handle)
        {
            SceneData data;
            return s_scenes.TryGetValue(handle, out data) && data.Loaded;
        }

        /// <summary>Forgets all scenes and queued loads (Engine.Reset); handlers stay subscribed.</summary>
        internal static void ResetScenes()
        {
            s_scenes.Clear();
            s_loaded.Clear();
            s_pending.Clear();
            s_activeHandle = 0;
            s_nextHandle = 0;
        }
    }
}
