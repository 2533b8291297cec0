using UnityEngine;

namespace VELNOTIX
{
    /// <summary>
    /// Camera blur along the rays from a centre point (in 0..1 screen coordinates), stronger
    /// away from it; strength 0 is off.
    /// </summary>
    public class RadialBlur : MonoBehaviour
    {
        [Range(0, 1)]
        public float strength = 0.1f;
        [Range(0, 1)]
        public float centerX = 0.5f;
        [Range(0, 1)]
        public float centerY = 0.5f;

        protected Material material;

        void Awake()
        {
            material = new Material(Shader.Find("Hidden/RadialBlur"));
        }

        void OnRenderImage(RenderTexture source, RenderTexture destination)
        {
            // Pushed every frame so Inspector changes apply at once.
            material.SetFloat("_Strength", strength);
            material.SetFloat("_CenterX", centerX);
            material.SetFloat("_CenterY", centerY);
            Graphics.Blit(source, destination, material);
        }
    }
}
