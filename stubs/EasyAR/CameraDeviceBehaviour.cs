// Stand-in for the EasyAR SDK's camera device and AR camera behaviours (namespace EasyAR). No
// camera exists here and the engine is never licensed, so the device never opens.
using UnityEngine;

namespace EasyAR
{
    public class CameraDeviceBaseBehaviour : MonoBehaviour
    {
        /// <summary>
        /// When true, the SDK opens the device in Start; the project turns it off and opens the
        /// device itself, so the stand-in does not read it.
        /// </summary>
        public bool CaptureWhenStart = true;

        /// <summary>
        /// Opens the camera and starts capturing. There is no camera here (and the engine is not
        /// licensed), so it fails and returns false.
        /// </summary>
        public bool OpenAndStart()
        {
            Debug.LogWarning("EasyAR: no camera device is available and the engine is not initialized, so the camera is not opened.");
            return false;
        }

        /// <summary>
        /// Stops capturing and closes the camera. OpenAndStart never opens one here, so nothing is
        /// open.
        /// </summary>
        public void Close()
        {
        }
    }

    public class CameraDeviceBehaviour : CameraDeviceBaseBehaviour
    {
    }

    /// <summary>
    /// The camera that shows the device's image.
    /// </summary>
    public class ARCameraBaseBehaviour : MonoBehaviour
    {
        private CameraDeviceBaseBehaviour device;

        /// <summary>
        /// Takes its image from the device. False when there is no device.
        /// </summary>
        public bool Bind(CameraDeviceBaseBehaviour cameraDevice)
        {
            device = cameraDevice;
            return device != null;
        }
    }
}
