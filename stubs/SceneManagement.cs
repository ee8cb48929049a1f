// Stand-in for the Unity engine's scene loading (UnityEngine.SceneManagement) over the scenes that
// the host registers with Engine.AddScene; a load happens at the end of the frame.
namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode
    {
        Single
    }

    public static class SceneManager
    {
        public static void LoadScene(string sceneName)
        {
            LoadScene(sceneName, LoadSceneMode.Single);
        }

        public static void LoadScene(string sceneName, LoadSceneMode mode)
        {
            Engine.pendingScene = sceneName;
        }
    }
}
