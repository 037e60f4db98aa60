// Unity stand-in, not Unity: loading a scene drops the old scene's objects and coroutines, has the start
// build the new one's objects, then calls each of its scripts' Start.
namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        public static void LoadScene(string sceneName)
        {
            // Loads at once, where Unity finishes on the next frame.
            Engine.Load(sceneName);
        }
    }
}
