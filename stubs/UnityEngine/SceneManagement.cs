// Stand-in for the Unity engine's SceneManager: the host gives the build's scenes (Engine.scenes),
// and a scene asked for is loaded at the end of the frame.
namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public int buildIndex;
    }

    public static class SceneManager
    {
        public static int sceneCountInBuildSettings { get { return Engine.scenes.Count; } }

        public static Scene GetActiveScene() { return new Scene { buildIndex = Engine.activeScene }; }

        public static void LoadScene(int sceneBuildIndex) { Engine.pendingScene = sceneBuildIndex; }
    }
}
