// Stand-in for the Unity engine's UI and scene manager, which are not here, written for this
// project: UI components hold what they are given; loading a scene empties the scene.
namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text = "";
    }

    public class Image : Behaviour
    {
        public Color color = Color.white;
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name;
    }

    public static class SceneManager
    {
        private static string active = "";

        public static Scene GetActiveScene() => new Scene { name = active };

        /// <summary>Empties the scene and starts the named one, with timeSinceLevelLoad back to 0.</summary>
        public static void LoadScene(string sceneName)
        {
            Engine.Clear();
            active = sceneName;
        }

        public static AsyncOperation LoadSceneAsync(string sceneName) => new AsyncOperation();
        public static AsyncOperation UnloadSceneAsync(int sceneBuildIndex) => new AsyncOperation();
    }
}
