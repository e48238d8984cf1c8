/*
 * Fades the Light on this object linearly to zero over life seconds, then removes that Light if
 * killAfterLife is set.
 */
using UnityEngine;


namespace EpicToonFX
{
    public class ETFXLightFade : MonoBehaviour
    {

        Light li;
        float initIntensity;
        [Header("Seconds to dim the light")]
        public float life = 0.2f;
        public bool killAfterLife = true;

        void Start()
        {
            if (gameObject.GetComponent<Light>())
            {
                li = gameObject.GetComponent<Light>();
                initIntensity = li.intensity;
            }
            else
            {
                print("No light object found on " + gameObject.name);
            }
        }


        void Update()
        {
            if (gameObject.GetComponent<Light>())
            {
                // Each frame removes the fraction deltaTime/life of the starting intensity; with
                // life 0.2 and intensity 2 at 60 fps that is about 0.17 per frame, so about 12
                // frames.
                li.intensity -= initIntensity * (Time.deltaTime / life);
                if (killAfterLife)
                {
                    if (li.intensity <= 0)
                    {
                        Destroy(gameObject.GetComponent<Light>());
                    }
                }
            }
        }
    }
}
