// Stand-in for the EasyAR SDK's image tracker and image target behaviours (namespace EasyAR). The
// tracker never gets a camera frame here, so no target is ever loaded, found or lost.
using System;
using UnityEngine;

namespace EasyAR
{
    public class ImageTrackerBaseBehaviour : MonoBehaviour
    {
        private CameraDeviceBaseBehaviour device;

        /// <summary>
        /// Tracks the frames of the device. False when there is no device.
        /// </summary>
        public bool Bind(CameraDeviceBaseBehaviour cameraDevice)
        {
            device = cameraDevice;
            return device != null;
        }
    }

    public class ImageTrackerBehaviour : ImageTrackerBaseBehaviour
    {
    }

    public class TargetAbstractBehaviour : MonoBehaviour
    {
    }

    /// <summary>
    /// The target a behaviour describes: its id and name. The id comes from the SDK's runtime when
    /// the target is loaded, which never happens here, so it stays 0.
    /// </summary>
    public class ImageTarget
    {
        public int Id { get; private set; }
        public string Name { get; private set; }

        public ImageTarget(string name)
        {
            Name = name;
        }
    }

    public class ImageTargetBaseBehaviour : TargetAbstractBehaviour
    {
        /// <summary>
        /// The image file of the target.
        /// </summary>
        public string Path;

        public ImageTarget Target { get; private set; }

        public event Action<TargetAbstractBehaviour> TargetFound;
        public event Action<TargetAbstractBehaviour> TargetLost;
        public event Action<ImageTargetBaseBehaviour, ImageTrackerBaseBehaviour, bool> TargetLoad;
        public event Action<ImageTargetBaseBehaviour, ImageTrackerBaseBehaviour, bool> TargetUnload;

        /// <summary>
        /// Gives the behaviour its target, named after its object.
        /// </summary>
        protected virtual void Awake()
        {
            Target = new ImageTarget(gameObject.name);
        }
    }
}
