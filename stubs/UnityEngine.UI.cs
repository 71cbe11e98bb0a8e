// Stand-in for Unity, with UnityEngine.cs.
using System;

namespace UnityEngine.UI
{
    public class Image : Component { public Color color; }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        /// <summary>
        /// Destroys everything at once and loads nothing, unlike Unity, which switches scenes on
        /// the next frame.
        /// </summary>
        public static void LoadScene(string sceneName) { Array.ForEach(Engine.scene.ToArray(), Object.Destroy); Console.WriteLine($"Loaded scene {sceneName}"); }
    }
}

namespace UnityEngine.Serialization { }
