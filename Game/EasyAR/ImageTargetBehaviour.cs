/*
 * Wraps an EasyAR image target so that a caller-supplied action runs whenever the target is found.
 * InitTarget must run before detection for that action to fire, while lost and unloaded targets
 * are only logged.
 */
using System;
using UnityEngine;

namespace EasyAR
{
    public class ImageTargetBehaviour : ImageTargetBaseBehaviour
    {
        Action findTarget = null;

        protected override void Awake()
        {									
            base.Awake();			
            TargetFound += OnTargetFound;
            TargetLoad += OnTargetLoad;
            TargetLost += OnTargetLost;
            TargetUnload += OnTargetUnload;
        }

        private void OnDisable()
        {
            StopAllCoroutines();
            CancelInvoke();
        }

        public void InitTarget(int boatId, Action<Transform, Transform> initCallback, Action findCallback, Transform cameraTransform)
        {
            // For example, with arTargetName "arTarget" the target image is read from
            // persistentDataPath/arTarget.png.
            Path = System.IO.Path.Combine(Application.persistentDataPath, ARManager.arTargetName + ".png");
            // Passes this target's own transform and the given camera transform to the caller; a
            // null callback is skipped.
            if (initCallback != null)
                initCallback(transform, cameraTransform);
            findTarget = findCallback;
        }

        /// <summary>
        /// Runs on every detection, not only the first.
        /// </summary>
        void OnTargetFound(TargetAbstractBehaviour behaviour)
        {
            if (findTarget != null)
            {
                findTarget();
            }
        }

        void OnTargetLoad(ImageTargetBaseBehaviour behaviour, ImageTrackerBaseBehaviour tracker, bool status)
        {
        }

        void OnTargetLost(TargetAbstractBehaviour behaviour)
        {	
            Debug.Log("Lost: " + Target.Id);
        }

        void OnTargetUnload(ImageTargetBaseBehaviour behaviour, ImageTrackerBaseBehaviour tracker, bool status)
        {
            Debug.Log("Unload target (" + status + "): " + Target.Id + " (" + Target.Name + ")" + "  -> " + tracker);
        }
    }
}
