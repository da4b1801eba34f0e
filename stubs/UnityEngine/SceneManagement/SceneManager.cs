// Stand-in for UnityEngine.SceneManagement: one scene, holding every root object that DontDestroyOnLoad does not
// keep. Loading a scene unloads those objects at the start of the next frame, as Unity does.
using System.Collections.Generic;

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public GameObject[] GetRootGameObjects()
        {
            List<GameObject> roots = new List<GameObject>();
            foreach (GameObject go in Engine.SceneRoots()) if (!go.m_DontDestroy) roots.Add(go);
            return roots.ToArray();
        }
    }

    public static class SceneManager
    {
        public static Scene GetActiveScene() { return new Scene(); }
        public static void LoadScene(string sceneName)
        {
            System.Action load = null;
            load = () => { Engine.BeforeFrame -= load; Engine.UnloadScene(); };
            Engine.BeforeFrame += load;
        }
    }
}
