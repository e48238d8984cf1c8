/*
 * Spins the object each frame by rotateVector degrees per second, scaled by frame time, about its
 * own or the world axes as rotateSpace picks.
 */
using UnityEngine;


namespace EpicToonFX
{
    public class ETFXRotation : MonoBehaviour
    {

        public enum spaceEnum
        {
            Local,
            World
        };

        public spaceEnum rotateSpace;
        [Header("Rotate axises by degrees per second")]
        public Vector3 rotateVector = Vector3.zero;

        void Start()
        {
        }


        void Update()
        {
            // Rotate defaults to the object's own axes; (0,90,0) turns a quarter turn per second.
            if (rotateSpace == spaceEnum.Local)
                transform.Rotate(rotateVector * Time.deltaTime);
            if (rotateSpace == spaceEnum.World)
                transform.Rotate(rotateVector * Time.deltaTime, Space.World);
        }
    }
}
