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

        // Takes effect at the end of the frame.
        public static void LoadScene(string sceneName) => pending = sceneName;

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
