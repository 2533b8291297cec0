using UnityEngine;

namespace VELNOTIX
{
    /// <summary>
    /// Camera effect of a corrupted digital picture: blocks of the image are displaced and
    /// their colours swapped, more of them as intensity goes from 0 (off) to 1.
    /// </summary>
    public class DigitalGlitch : ImageEffect
    {
        [Range(0, 1)]
        public float intensity = 0.0f;

        protected override string shaderName
        {
            get { return "Hidden/DigitalGlitch"; }
        }

        protected override void SetParameters()
        {
            material.SetFloat("_Intensity", intensity);
        }
    }
}
