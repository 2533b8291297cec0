/*
 * Scrolls a water material by giving it a wrapping offset each frame, and can briefly raise its
 * distortion amounts to make a ripple.
 */
using UnityEngine;
using DG.Tweening;
namespace VELNOTIX
{
    public class WaterFlow : MonoBehaviour
    {
        public float Speed = 0.02f;

        Material material;

        // Use this for initialization
        void Awake()
        {
            material = GetComponent<MeshRenderer>().materials[0];
            material.SetFloat("_LargeDistortionAmount", 0.003f);
            material.SetFloat("_SmallDistortionAmount", 0.01f);
        }

        // Update is called once per frame
        void Update()
        {
            float offset = Time.time * Speed;
            // Keeping only the fractional part holds the offset in [0,1): at 75 s with Speed 0.02
            // the value is 1.5, which is sent as 0.5.
            offset = offset - Mathf.Floor(offset);
            material.SetFloat("_Offset", offset);
        }
        public void Ripple()
        {
            // Tweens on the material are killed first, so a new ripple starts from the current
            // values instead of competing with one already running.
            material.DOKill();
            material.DOFloat(0.005f, "_LargeDistortionAmount", 2f);
            material.DOFloat(0.04f, "_SmallDistortionAmount", 2f).OnComplete(()=> {
                material.DOFloat(0.003f, "_LargeDistortionAmount", 4);
                material.DOFloat(0.01f, "_SmallDistortionAmount", 4);
                     
                 });
        }

    }

}
