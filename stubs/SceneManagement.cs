// A plain stand-in for Unity's UI and scene modules, not Unity's code: only what the game's scripts
// call, and the build list and load event through which Play builds each scene.
using System;
using System.Linq;

namespace UnityEngine.UI
{
    public class Button : Behaviour { public bool interactable = true; }
    public class RawImage : Behaviour { public Rect uvRect; }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name;
        public int buildIndex;
    }

    public static class SceneManager
    {
        // The build settings' scenes, in build-index order.
        public static string[] buildList = new string[0];
        // The host builds the objects of each scene that loads.
        public static event Action<Scene> sceneLoaded;
        static Scene active;
        internal static string pending;

        public static Scene GetActiveScene() => active;

        // Takes effect at the start of the next frame, as in Unity.
        public static void LoadScene(string sceneName)
        {
            if (buildList.Contains(sceneName)) pending = sceneName;
            else Debug.Log("Scene '" + sceneName + "' couldn't be loaded because it has not been added to the build settings");
        }

        // Every object not marked DontDestroyOnLoad goes; persistent ones go on as they are.
        internal static void LoadPending()
        {
            if (pending == null) return;
            foreach (var o in Engine.objects.Where(o => !o.persistent).ToList()) Object.Destroy(o);
            active = new Scene { name = pending, buildIndex = Array.IndexOf(buildList, pending) };
            pending = null;
            Debug.Log("scene " + active.name);
            sceneLoaded?.Invoke(active);
        }
    }
}
