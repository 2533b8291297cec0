using UnityEngine;

namespace VELNOTIX
{
    /// <summary>
    /// Camera blur by the Kawase method: each pixel averages its four diagonal neighbours at
    /// blurOffset texels.
    /// </summary>
    public class KawaseBlur : ImageEffect
    {
        [Range(0.0f, 5.0f)]
        public float blurOffset = 1.0f;

        protected override string shaderName
        {
            get { return "Hidden/KawaseBlur"; }
        }

        protected override void SetParameters()
        {
            material.SetFloat("_Offset", blurOffset);
        }
    }
}
