// Stand-in for UnityEngine.SceneManagement.SceneManager: loading a scene unloads the current one (every object that
// DontDestroyOnLoad does not keep) at the start of the next frame, as Unity does; the scenes hold nothing else.
namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        public static void LoadScene(string sceneName)
        {
            System.Action load = null;
            load = () => { Engine.BeforeFrame -= load; Engine.UnloadScene(); };
            Engine.BeforeFrame += load;
        }
    }
}
