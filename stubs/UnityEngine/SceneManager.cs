// Stand-in for the Unity engine, written for this project from the calls in src/: not Unity's code.
using System;
using System.Collections.Generic;

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        // The host's builder of each scene, by its index.
        public static Dictionary<int, Action> scenes = new Dictionary<int, Action>();

        // Destroys every object of the scene at once, then builds the scene again.
        public static void LoadScene(int sceneBuildIndex)
        {
            foreach (GameObject g in GameObject.scene.ToArray()) g.Remove();
            Application.levelToLoad = -1;
            Application.loadedLevel = sceneBuildIndex;
            scenes[sceneBuildIndex]();
        }
    }
}

namespace UnityEngine.UI
{
    public class Text : Component
    {
        public string text;
    }
}
