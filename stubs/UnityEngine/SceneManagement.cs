// Stand-in for the Unity engine: scenes by build index, loaded by the host's registered builders.
using System.Linq;
using Host;

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode
    {
        Single,
        Additive
    }

    public class Scene
    {
        public int buildIndex { get; internal set; }
        public string name { get; internal set; }
    }

    public static class SceneManager
    {
        /// <summary>
        /// Replaces every loaded scene at the next frame.
        /// </summary>
        public static void LoadScene(int sceneBuildIndex)
        {
            Engine.pendingScene = sceneBuildIndex;
        }

        /// <summary>
        /// Loads additively, the only mode src/ asks for.
        /// </summary>
        public static AsyncOperation LoadSceneAsync(int sceneBuildIndex, LoadSceneMode mode)
        {
            return Engine.Queue(() => Engine.Load(sceneBuildIndex));
        }

        public static AsyncOperation UnloadSceneAsync(Scene scene)
        {
            return Engine.Queue(() => Engine.Unload(scene));
        }

        public static Scene GetActiveScene()
        {
            return Engine.active;
        }

        public static bool SetActiveScene(Scene scene)
        {
            if (!Engine.loaded.Contains(scene))
                return false;
            Engine.active = scene;
            return true;
        }

        /// <summary>
        /// Null when no scene of that index is loaded.
        /// </summary>
        public static Scene GetSceneByBuildIndex(int buildIndex)
        {
            return Engine.loaded.LastOrDefault(scene => scene.buildIndex == buildIndex);
        }
    }
}
