// Stand-in for the Unity engine, written for this project from the calls in src/: not Unity's code.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;
        internal static List<Object> toDestroy = new List<Object>();
        string objectName;

        public virtual string name { get { return objectName; } set { objectName = value; } }

        // A destroyed object equals null, as in the engine.
        public static bool operator ==(Object a, Object b)
        {
            bool aNull = (object)a == null || a.destroyed;
            bool bNull = (object)b == null || b.destroyed;
            return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public static implicit operator bool(Object o) { return o != null; }
        public override bool Equals(object other) { return base.Equals(other); }
        public override int GetHashCode() { return base.GetHashCode(); }

        // Copies the original's object with its children and components into the scene, field by
        // field, without parent, then runs Awake.
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            GameObject source = original as GameObject ?? ((Component)(Object)original).gameObject;
            Dictionary<Object, Object> copies = new Dictionary<Object, Object>();
            GameObject copy = Copy(source, null, copies);
            copy.name = source.name + "(Clone)";
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            foreach (KeyValuePair<Object, Object> pair in copies)
            {
                if (!(pair.Key is Component) || pair.Key is Transform) continue;
                for (Type type = pair.Key.GetType(); type != typeof(MonoBehaviour) && type != typeof(Component); type = type.BaseType)
                {
                    // Copies every instance field, private ones included; Unity copies only
                    // serialized fields, so there a private field without SerializeField starts at
                    // its initializer instead of the original's value.
                    foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        object value = field.GetValue(pair.Key);
                        Object reference = value as Object;
                        field.SetValue(pair.Value, reference is object && copies.ContainsKey(reference) ? copies[reference] : value);
                    }
                }
            }
            foreach (Object o in copies.Values)
            {
                if (o is MonoBehaviour) ((MonoBehaviour)o).Send("Awake");
            }
            return (T)copies[original];
        }

        static GameObject Copy(GameObject source, Transform parent, Dictionary<Object, Object> copies)
        {
            GameObject copy = new GameObject(source.name);
            copy.transform.parent = parent;
            copy.transform.localPosition = source.transform.localPosition;
            copy.transform.localRotation = source.transform.localRotation;
            copy.tag = source.tag;
            copy.active = source.active;
            copies[source] = copy;
            foreach (Component c in source.components)
            {
                copies[c] = c is Transform ? copy.transform : copy.Add(c.GetType(), false);
            }
            foreach (Transform child in source.transform)
            {
                Copy(child.gameObject, copy.transform, copies);
            }
            return copy;
        }

        // Takes effect at the end of the frame.
        public static void Destroy(Object obj)
        {
            if (obj != null) toDestroy.Add(obj);
        }

        internal static void DestroyPending()
        {
            foreach (Object o in toDestroy.ToArray())
            {
                if (o is GameObject) ((GameObject)o).Remove();
                else if (o is Component && !(o is Transform))
                {
                    o.destroyed = true;
                    ((Component)o).gameObject.components.Remove((Component)o);
                }
            }
            toDestroy.Clear();
        }

        // Every component of type T on the active objects of the scene.
        public static T[] FindObjectsOfType<T>() where T : Object
        {
            List<T> found = new List<T>();
            foreach (GameObject g in GameObject.scene)
            {
                // Only components are matched, so a T of GameObject finds nothing here, while
                // Unity's FindObjectsOfType<GameObject> returns the active objects.
                if (g.active) found.AddRange(g.components.FindAll(c => c is T).ConvertAll(c => (T)(Object)c));
            }
            return found.ToArray();
        }
    }
}
