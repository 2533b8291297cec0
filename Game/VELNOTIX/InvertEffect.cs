using UnityEngine;

namespace VELNOTIX
{
    /// <summary>
    /// Camera effect that inverts the colours: intensity 0 leaves the image as it is, 1 shows
    /// the full negative.
    /// </summary>
    public class InvertEffect : ImageEffect
    {
        [Range(0, 1)]
        public float intensity = 1.0f;

        protected override string shaderName
        {
            get { return "Hidden/InvertEffect"; }
        }

        protected override void SetParameters()
        {
            material.SetFloat("_Intensity", intensity);
        }
    }
}
