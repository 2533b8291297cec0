using UnityEngine;

namespace VELNOTIX
{
    /// <summary>
    /// Moves the camera it sits on around its start position on a small circle: amplitude is the
    /// radius in local units, frequency the turns per second.
    /// </summary>
    public class CameraWiggle : MonoBehaviour
    {
        public float amplitude = 0.05f;
        public float frequency = 1.0f;

        private Vector3 _origin;

        void Start()
        {
            // The circle is around where the camera was placed, so moving it before Start keeps
            // that placement.
            _origin = transform.localPosition;
        }

        void Update()
        {
            float phase = Time.time * frequency * 2 * Mathf.PI;
            transform.localPosition = _origin + new Vector3(Mathf.Sin(phase), Mathf.Cos(phase), 0) * amplitude;
        }
    }
}
