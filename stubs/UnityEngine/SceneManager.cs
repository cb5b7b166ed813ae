// Stand-in for the Unity engine: scene loading. Scenes themselves are not kept: whoever loads one
// builds its objects.
using System.Linq;

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name;
    }

    public static class SceneManager
    {
        internal static string active = "";

        /// <summary>Destroys, at the end of the frame, every object not kept by DontDestroyOnLoad.</summary>
        public static void LoadScene(string sceneName)
        {
            foreach (GameObject o in Engine.objects.Where(o => !o.kept)) Engine.Destroy(o, 0f);
            active = sceneName;
        }

        public static Scene GetActiveScene() => new Scene { name = active };
    }
}
