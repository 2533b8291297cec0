using UnityEngine;

namespace VELNOTIX
{
    /// <summary>
    /// Camera bloom: the parts brighter than threshold are blurred by blurSize and added back
    /// onto the image, scaled by intensity.
    /// </summary>
    public class BloomOptimized : MonoBehaviour
    {
        [Range(0.0f, 1.5f)]
        public float threshold = 0.25f;
        [Range(0.0f, 2.5f)]
        public float intensity = 0.75f;
        [Range(0.25f, 5.5f)]
        public float blurSize = 1.0f;

        protected Material material;

        void Awake()
        {
            material = new Material(Shader.Find("Hidden/BloomOptimized"));
        }

        void OnRenderImage(RenderTexture source, RenderTexture destination)
        {
            // Pushed every frame so Inspector changes apply at once.
            material.SetFloat("_Threshold", threshold);
            material.SetFloat("_Intensity", intensity);
            material.SetFloat("_BlurSize", blurSize);
            Graphics.Blit(source, destination, material);
        }
    }
}
