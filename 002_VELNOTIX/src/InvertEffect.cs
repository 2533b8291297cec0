using UnityEngine;

namespace VELNOTIX
{
    /// <summary>
    /// Camera effect that inverts the colours: intensity 0 leaves the image as it is, 1 shows
    /// the full negative.
    /// </summary>
    public class InvertEffect : MonoBehaviour
    {
        [Range(0, 1)]
        public float intensity = 1.0f;

        protected Material material;

        void Awake()
        {
            material = new Material(Shader.Find("Hidden/InvertEffect"));
        }

        void OnRenderImage(RenderTexture source, RenderTexture destination)
        {
            // Pushed every frame so Inspector changes apply at once.
            material.SetFloat("_Intensity", intensity);
            Graphics.Blit(source, destination, material);
        }
    }
}
