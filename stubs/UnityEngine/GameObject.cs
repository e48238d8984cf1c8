// Stand-in for the Unity engine, written for this project from the calls in src/: not Unity's code.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class GameObject : Object
    {
        // The objects of the loaded scene; prefabs are kept outside it.
        internal static List<GameObject> scene = new List<GameObject>();
        internal List<Component> components = new List<Component>();
        internal bool inScene;
        internal bool active = true;
        public string tag = "Untagged";

        public GameObject(string name) : this(name, true) { }

        GameObject(string name, bool inScene)
        {
            this.name = name;
            this.inScene = inScene;
            if (inScene) scene.Add(this);
            Add(typeof(Transform), false);
        }

        // A prefab: an object outside the scene that Instantiate copies in. It runs no messages.
        public static GameObject CreatePrefab(string name)
        {
            return new GameObject(name, false);
        }

        public Transform transform { get { return (Transform)components[0]; } }

        public static GameObject Find(string name)
        {
            return scene.Find(g => g.active && g.name == name);
        }

        public static GameObject[] FindGameObjectsWithTag(string tag)
        {
            return scene.FindAll(g => g.active && g.tag == tag).ToArray();
        }

        public T GetComponent<T>()
        {
            foreach (Component c in components)
            {
                if (c is T) return (T)(object)c;
            }
            return default(T);
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)Add(typeof(T), true);
        }

        internal Component Add(Type type, bool awake)
        {
            Component c = (Component)Activator.CreateInstance(type, true);
            c.owner = this;
            components.Add(c);
            if (awake && inScene && c is MonoBehaviour) ((MonoBehaviour)c).Send("Awake");
            return c;
        }

        public void SetActive(bool value)
        {
            active = value;
        }

        // Calls the message on every behaviour of this object.
        internal void Send(string message, params object[] arguments)
        {
            foreach (Component c in components.ToArray())
            {
                if (c is MonoBehaviour) ((MonoBehaviour)c).Send(message, arguments);
            }
        }

        // Destroys this object now, with its children and components.
        internal void Remove()
        {
            for (int i = transform.childCount - 1; i >= 0; i--) transform.GetChild(i).gameObject.Remove();
            transform.parent = null;
            foreach (Component c in components) c.destroyed = true;
            destroyed = true;
            scene.Remove(this);
        }
    }
}
