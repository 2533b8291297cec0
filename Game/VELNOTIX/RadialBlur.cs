using UnityEngine;

namespace VELNOTIX
{
    /// <summary>
    /// Camera blur along the rays from a centre point (in 0..1 screen coordinates), stronger
    /// away from it; strength 0 is off.
    /// </summary>
    public class RadialBlur : ImageEffect
    {
        [Range(0, 1)]
        public float strength = 0.1f;
        [Range(0, 1)]
        public float centerX = 0.5f;
        [Range(0, 1)]
        public float centerY = 0.5f;

        protected override string shaderName
        {
            get { return "Hidden/RadialBlur"; }
        }

        protected override void SetParameters()
        {
            material.SetFloat("_Strength", strength);
            material.SetFloat("_CenterX", centerX);
            material.SetFloat("_CenterY", centerY);
        }
    }
}
