// Stand-in for the Unity engine, written for this project from the calls in src/: not Unity's code.
using System;
using System.Collections.Generic;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class Time
    {
        // Every frame is a fixed step of 0.02 seconds.
        public static float deltaTime = 0.02f;
        public static float time;
        public static int frameCount;
    }

    public enum KeyCode
    {
        None, A, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z, Space, Escape
    }

    public static class Input
    {
        // In screen pixels, as the host sets it.
        public static Vector3 mousePosition;
        // The keys that the host pressed for the next frame; the frame's end clears them.
        public static List<KeyCode> keysDown = new List<KeyCode>();

        public static bool GetKeyDown(KeyCode key)
        {
            return keysDown.Contains(key);
        }
    }

    public static class Random
    {
        static System.Random random = new System.Random();

        // The maximum is excluded.
        public static int Range(int min, int max)
        {
            return min < max ? random.Next(min, max) : min;
        }

        public static float Range(float min, float max)
        {
            return min + (float)random.NextDouble() * (max - min);
        }
    }

    public static class Debug
    {
        // The engine's log: standard error, so that standard output holds what the host shows.
        public static void Log(object message)
        {
            Console.Error.WriteLine(message);
        }
    }

    public static class PlayerPrefs
    {
        static Dictionary<string, int> ints = new Dictionary<string, int>();

        public static int GetInt(string key)
        {
            int value;
            return ints.TryGetValue(key, out value) ? value : 0;
        }

        public static void SetInt(string key, int value)
        {
            ints[key] = value;
        }
    }

    public static class Application
    {
        public static int loadedLevel;
        internal static int levelToLoad = -1;

        // Loads the scene at the end of the frame.
        public static void LoadLevel(int index)
        {
            levelToLoad = index;
        }
    }

    public class HeaderAttribute : Attribute
    {
        public string header;

        public HeaderAttribute(string header)
        {
            this.header = header;
        }
    }

    // The host's one call: plays a frame of the scene.
    public static class PlayerLoop
    {
        static HashSet<(Collider2D, Collider2D)> touching = new HashSet<(Collider2D, Collider2D)>();

        public static void Frame()
        {
            Time.frameCount++;
            Time.time = Time.frameCount * Time.deltaTime;
            foreach (MonoBehaviour b in Object.FindObjectsOfType<MonoBehaviour>())
            {
                if (!b.started)
                {
                    b.started = true;
                    b.Send("Start");
                }
            }
            Call("FixedUpdate");
            Triggers();
            Call("Update");
            foreach (Coroutine c in Coroutine.running.ToArray())
            {
                if (c.owner.destroyed || c.stopped || (c.Due() && !c.Step())) Coroutine.running.Remove(c);
            }
            Object.DestroyPending();
            Input.keysDown.Clear();
            if (Application.levelToLoad >= 0)
            {
                SceneManager.LoadScene(Application.levelToLoad);
            }
        }

        static void Call(string message)
        {
            foreach (MonoBehaviour b in Object.FindObjectsOfType<MonoBehaviour>())
            {
                if (b.started) b.Send(message);
            }
        }

        // Each pair of colliders whose circles start to overlap gets OnTriggerEnter2D, once on each side.
        static void Triggers()
        {
            Collider2D[] colliders = Object.FindObjectsOfType<Collider2D>();
            HashSet<(Collider2D, Collider2D)> now = new HashSet<(Collider2D, Collider2D)>();
            List<(Collider2D, Collider2D)> entered = new List<(Collider2D, Collider2D)>();
            for (int i = 0; i < colliders.Length; i++)
            {
                for (int j = i + 1; j < colliders.Length; j++)
                {
                    Vector2 a = colliders[i].transform.position;
                    Vector2 b = colliders[j].transform.position;
                    float reach = colliders[i].radius + colliders[j].radius;
                    if ((a.x - b.x) * (a.x - b.x) + (a.y - b.y) * (a.y - b.y) >= reach * reach) continue;
                    now.Add((colliders[i], colliders[j]));
                    if (!touching.Contains((colliders[i], colliders[j]))) entered.Add((colliders[i], colliders[j]));
                }
            }
            touching = now;
            foreach ((Collider2D a, Collider2D b) in entered)
            {
                a.gameObject.Send("OnTriggerEnter2D", b);
                b.gameObject.Send("OnTriggerEnter2D", a);
            }
        }
    }
}
