// Stand-in for the engine, not the engine: the build's scenes are names with builders that the
// host registers; a load takes effect when the frame ends, or at once outside a frame.
using System;
using System.Collections.Generic;

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get; internal set; }
    }

    public static class SceneManager
    {
        private static readonly List<(string name, Action build)> scenesInBuild = new List<(string, Action)>();
        private static Scene activeScene;
        private static int? pendingIndex;

        /// <summary>
        /// For the host: raised when a scene has been built and made active.
        /// </summary>
        public static event Action<Scene> sceneLoaded;

        /// <summary>
        /// For the host: adds a scene to the build; its build index is its place in this list.
        /// </summary>
        public static void AddToBuild(string sceneName, Action build)
        {
            scenesInBuild.Add((sceneName, build));
        }

        public static Scene GetActiveScene()
        {
            return activeScene;
        }

        public static void LoadScene(string sceneName)
        {
            LoadScene(scenesInBuild.FindIndex(s => s.name == sceneName));
        }

        public static void LoadScene(int sceneBuildIndex)
        {
            pendingIndex = sceneBuildIndex;
            if (!Host.inFrame)
            {
                LoadPending();
            }
        }

        internal static void LoadPending()
        {
            if (pendingIndex == null)
            {
                return;
            }
            (string name, Action build) scene = scenesInBuild[pendingIndex.Value];
            pendingIndex = null;
            Host.Clear();
            activeScene = new Scene { name = scene.name };
            scene.build();
            sceneLoaded?.Invoke(activeScene);
        }
    }
}
