// Stand-in for the Unity engine (UnityEngine.SceneManagement): the loaded scene and its roots
// (objects kept with DontDestroyOnLoad are not among them, as in Unity).
using System.Linq;

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name
        {
            get { return Application.loadedLevelName; }
        }

        public GameObject[] GetRootGameObjects()
        {
            return Engine.Roots.Where(root => !root._dontDestroyOnLoad).ToArray();
        }
    }

    public static class SceneManager
    {
        public static Scene GetActiveScene()
        {
            return new Scene();
        }
    }
}
