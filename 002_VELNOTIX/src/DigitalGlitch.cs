using UnityEngine;

namespace VELNOTIX
{
    /// <summary>
    /// Camera effect of a corrupted digital picture: blocks of the image are displaced and
    /// their colours swapped, more of them as intensity goes from 0 (off) to 1.
    /// </summary>
    public class DigitalGlitch : MonoBehaviour
    {
        [Range(0, 1)]
        public float intensity = 0.0f;

        protected Material material;

        void Awake()
        {
            material = new Material(Shader.Find("Hidden/DigitalGlitch"));
        }

        void OnRenderImage(RenderTexture source, RenderTexture destination)
        {
            // Pushed every frame so Inspector changes apply at once.
            material.SetFloat("_Intensity", intensity);
            Graphics.Blit(source, destination, material);
        }
    }
}
