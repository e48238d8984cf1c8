// Stand-in for the Unity engine, written for this project from the calls in src/: not Unity's code.
namespace UnityEngine
{
    public enum SendMessageOptions
    {
        DontRequireReceiver
    }

    public class Component : Object
    {
        internal GameObject owner;

        public GameObject gameObject { get { return owner; } }
        public Transform transform { get { return owner.transform; } }
        public string tag { get { return owner.tag; } }
        public override string name { get { return owner.name; } }

        public T GetComponent<T>()
        {
            return owner.GetComponent<T>();
        }

        // Calls the named method on every behaviour of this object that has it.
        public void SendMessage(string methodName, SendMessageOptions options)
        {
            owner.Send(methodName);
        }
    }

    public class Collider2D : Component
    {
        // The circle that triggers use, around the object's position.
        public float radius = 0.5f;
    }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
    }

    public class Light : Component
    {
        public float intensity = 1;
    }

    public class AudioSource : Component
    {
        public float pitch = 1;
    }

    public class Animator : Component
    {
    }

    public class Camera : Component
    {
        // Orthographic: half the height of the view in world units, and the screen in pixels.
        public float orthographicSize = 5;
        public int pixelWidth;
        public int pixelHeight;

        public static Camera main
        {
            get
            {
                GameObject[] tagged = GameObject.FindGameObjectsWithTag("MainCamera");
                return tagged.Length > 0 ? tagged[0].GetComponent<Camera>() : null;
            }
        }

        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            float unitsPerPixel = 2 * orthographicSize / pixelHeight;
            Vector3 centre = transform.position;
            return new Vector3(centre.x + (position.x - pixelWidth / 2f) * unitsPerPixel,
                centre.y + (position.y - pixelHeight / 2f) * unitsPerPixel, centre.z + position.z);
        }
    }
}
