using UnityEngine;

namespace VELNOTIX
{
    /// <summary>
    /// Camera blur: the whole image is blurred, blurSize being the sample spread in texels.
    /// </summary>
    public class BlurOptimized : MonoBehaviour
    {
        [Range(0.0f, 10.0f)]
        public float blurSize = 3.0f;

        protected Material material;

        void Awake()
        {
            material = new Material(Shader.Find("Hidden/BlurOptimized"));
        }

        void OnRenderImage(RenderTexture source, RenderTexture destination)
        {
            // Pushed every frame so Inspector changes apply at once.
            material.SetFloat("_BlurSize", blurSize);
            Graphics.Blit(source, destination, material);
        }
    }
}
