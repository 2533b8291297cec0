using UnityEngine;

namespace VELNOTIX
{
    /// <summary>
    /// Base of the camera effects: makes the effect's material from its hidden shader, and each
    /// frame pushes the effect's parameters to it and blits the camera image through it.
    /// </summary>
    public abstract class ImageEffect : MonoBehaviour
    {
        protected Material material;

        protected abstract string shaderName { get; }

        /// <summary>
        /// Pushed every frame so Inspector changes apply at once.
        /// </summary>
        protected abstract void SetParameters();

        void Awake()
        {
            material = new Material(Shader.Find(shaderName));
        }

        void OnRenderImage(RenderTexture source, RenderTexture destination)
        {
            SetParameters();
            Graphics.Blit(source, destination, material);
        }
    }
}
