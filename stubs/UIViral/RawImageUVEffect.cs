// Stand-in for the UI effect RawImageUVEffect: it scrolls the texture of its object's RawImage by
// moving the RawImage's uvRect at a fixed speed.
using UnityEngine;
using UnityEngine.UI;

namespace UIViral
{
    public class RawImageUVEffect : MonoBehaviour
    {
        /// <summary>
        /// uvRect movement per second.
        /// </summary>
        float speedX;
        float speedY;

        RawImage rawImage;

        /// <summary>
        /// Adds the effect to go, scrolling its RawImage by (x, y) per second.
        /// </summary>
        public static RawImageUVEffect AddRawImageUVEffect(GameObject go, float x, float y)
        {
            RawImageUVEffect effect = go.AddComponent<RawImageUVEffect>();
            effect.speedX = x;
            effect.speedY = y;
            return effect;
        }

        void Update()
        {
            if (rawImage == null)
            {
                rawImage = GetComponent<RawImage>();
                if (rawImage == null)
                {
                    return;
                }
            }
            Rect uvRect = rawImage.uvRect;
            uvRect.x += speedX * Time.deltaTime;
            uvRect.y += speedY * Time.deltaTime;
            rawImage.uvRect = uvRect;
        }
    }
}
