using UnityEngine;

namespace VELNOTIX
{
    /// <summary>
    /// Camera effect of a failing analog signal: jittering scan lines, the picture jumping up,
    /// a sideways shake and drifting colour channels. Each amount runs from 0 (off) to 1.
    /// </summary>
    public class AnalogGlitch : ImageEffect
    {
        [Range(0, 1)]
        public float scanLineJitter = 0.0f;
        [Range(0, 1)]
        public float verticalJump = 0.0f;
        [Range(0, 1)]
        public float horizontalShake = 0.0f;
        [Range(0, 1)]
        public float colorDrift = 0.0f;

        protected override string shaderName
        {
            get { return "Hidden/AnalogGlitch"; }
        }

        protected override void SetParameters()
        {
            material.SetFloat("_ScanLineJitter", scanLineJitter);
            material.SetFloat("_VerticalJump", verticalJump);
            material.SetFloat("_HorizontalShake", horizontalShake);
            material.SetFloat("_ColorDrift", colorDrift);
        }
    }
}
