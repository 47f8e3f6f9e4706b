// Stand-in for the Unity engine: scenes, built by the code that the host registers for each name.
using System;
using System.Collections.Generic;

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name;
    }

    public static class SceneManager
    {
        public static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        internal static string pending;
        static string active;

        // Takes effect at the end of the frame; a name that no scene has is logged and the scene stays.
        public static void LoadScene(string sceneName)
        {
            if (scenes.ContainsKey(sceneName)) pending = sceneName;
            else Debug.Log($"Scene '{sceneName}' couldn't be loaded: no scene of that name is registered");
        }

        public static Scene GetActiveScene() => new Scene { name = active };

        internal static void Load()
        {
            active = pending;
            pending = null;
            scenes[active]();
        }

        internal static void Reset() => pending = active = null;
    }
}
