using UnityEngine;

namespace VELNOTIX
{
    /// <summary>
    /// Camera bloom with a Kawase blur: the parts brighter than threshold are blurred by
    /// sampling the four diagonal neighbours at blurOffset texels and added back, scaled by
    /// intensity.
    /// </summary>
    public class KawaseBloom : ImageEffect
    {
        [Range(0.0f, 1.5f)]
        public float threshold = 0.5f;
        [Range(0.0f, 2.5f)]
        public float intensity = 1.0f;
        [Range(0.0f, 5.0f)]
        public float blurOffset = 1.0f;

        protected override string shaderName
        {
            get { return "Hidden/KawaseBloom"; }
        }

        protected override void SetParameters()
        {
            material.SetFloat("_Threshold", threshold);
            material.SetFloat("_Intensity", intensity);
            material.SetFloat("_Offset", blurOffset);
        }
    }
}
