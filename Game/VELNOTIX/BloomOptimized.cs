using UnityEngine;

namespace VELNOTIX
{
    /// <summary>
    /// Camera bloom: the parts brighter than threshold are blurred by blurSize and added back
    /// onto the image, scaled by intensity.
    /// </summary>
    public class BloomOptimized : ImageEffect
    {
        [Range(0.0f, 1.5f)]
        public float threshold = 0.25f;
        [Range(0.0f, 2.5f)]
        public float intensity = 0.75f;
        [Range(0.25f, 5.5f)]
        public float blurSize = 1.0f;

        protected override string shaderName
        {
            get { return "Hidden/BloomOptimized"; }
        }

        protected override void SetParameters()
        {
            material.SetFloat("_Threshold", threshold);
            material.SetFloat("_Intensity", intensity);
            material.SetFloat("_BlurSize", blurSize);
        }
    }
}
