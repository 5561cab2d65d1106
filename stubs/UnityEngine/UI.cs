// Part of the stand-in for the Unity engine, not the engine: its UI text and scene loading.

namespace UnityEngine.UI
{
    public class Text : Component { public string text; }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        // The host registers one builder a scene, in build order.
        public static System.Action[] sceneBuilders;

        public static void LoadScene(int sceneBuildIndex)
        {
            GameObject.scene.Clear();
            Engine.coroutines.Clear();
            sceneBuilders[sceneBuildIndex]();
        }
    }
}
