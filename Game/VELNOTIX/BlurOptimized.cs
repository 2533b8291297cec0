using UnityEngine;

namespace VELNOTIX
{
    /// <summary>
    /// Camera blur: the whole image is blurred, blurSize being the sample spread in texels.
    /// </summary>
    public class BlurOptimized : ImageEffect
    {
        [Range(0.0f, 10.0f)]
        public float blurSize = 3.0f;

        protected override string shaderName
        {
            get { return "Hidden/BlurOptimized"; }
        }

        protected override void SetParameters()
        {
            material.SetFloat("_BlurSize", blurSize);
        }
    }
}
