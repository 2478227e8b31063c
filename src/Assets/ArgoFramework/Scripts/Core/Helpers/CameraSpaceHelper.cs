using UnityEngine;

namespace Assets.ArgoFramework.Scripts.Core.Helpers
{
    /// <summary>
    /// Positions relative to the camera that shows an object: a "camera relative position vector" is the
    /// world-space vector from that camera to the object, so the same vector places an object at the same
    /// spot of another camera with the same view.
    /// </summary>
    public static class CameraSpaceHelper
    {
        /// <summary>
        /// The nearest camera up the object's hierarchy, else an enabled camera whose culling mask shows the
        /// object's layer, else the main camera.
        /// </summary>
        public static Camera GetRelevantCameraByHierarchy(this GameObject gameObject)
        {
            for (var parent = gameObject.transform; parent != null; parent = parent.parent)
            {
                var camera = parent.GetComponent<Camera>();
                if (camera != null)
                {
                    return camera;
                }
            }
            foreach (var camera in Camera.allCameras)
            {
                if ((camera.cullingMask & (1 << gameObject.layer)) != 0)
                {
                    return camera;
                }
            }
            return Camera.main;
        }

        public static Vector3 GetCameraRelativePositionVector(this GameObject gameObject)
        {
            return gameObject.GetRelevantCameraByHierarchy().GetCameraRelativePositionVector(gameObject.transform.position);
        }

        public static Vector3 GetCameraRelativePositionVector(this Camera camera, Vector3 position)
        {
            return position - camera.transform.position;
        }

        public static void SetCameraRelativePositionVector(this GameObject gameObject, Vector3 vector)
        {
            gameObject.transform.position = gameObject.GetRelevantCameraByHierarchy().transform.position + vector;
        }

        /// <summary>
        /// A shift given in the object's local space, in world space.
        /// </summary>
        public static Vector3 GetShiftInGlobalPoints(this GameObject gameObject, Vector3 localShift)
        {
            return gameObject.transform.TransformVector(localShift);
        }

        public static Vector3 GetTotalScale(this GameObject gameObject)
        {
            return gameObject.transform.lossyScale;
        }

        /// <summary>
        /// World size of one screen pixel at the depth of the target.
        /// </summary>
        public static float GetSizeOfPixel(this Camera camera, Transform target)
        {
            var height = camera.orthographic ? 2f * camera.orthographicSize
                : 2f * Vector3.Dot(target.position - camera.transform.position, camera.transform.forward)
                  * Mathf.Tan(camera.fieldOfView * Mathf.Deg2Rad / 2f);
            return height / camera.pixelHeight;
        }
    }
}
