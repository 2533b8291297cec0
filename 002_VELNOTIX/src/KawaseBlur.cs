using UnityEngine;

namespace VELNOTIX
{
    /// <summary>
    /// Camera blur by the Kawase method: each pixel averages its four diagonal neighbours at
    /// blurOffset texels.
    /// </summary>
    public class KawaseBlur : MonoBehaviour
    {
        [Range(0.0f, 5.0f)]
        public float blurOffset = 1.0f;

        protected Material material;

        void Awake()
        {
            material = new Material(Shader.Find("Hidden/KawaseBlur"));
        }

        void OnRenderImage(RenderTexture source, RenderTexture destination)
        {
            // Pushed every frame so Inspector changes apply at once.
            material.SetFloat("_Offset", blurOffset);
            Graphics.Blit(source, destination, material);
        }
    }
}
