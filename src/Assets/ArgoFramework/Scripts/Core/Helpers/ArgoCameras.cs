/*
 * Camera geometry in world units: the visible width at a given depth, placement of border objects
 * relative to a background's edges, and a raycast from the current NGUI touch to find a component.
 * Widths and shifts all derive from the half horizontal angle returned by GetHorizontalFOVRad.
 */
using UnityEngine;
using System.Collections.Generic;

namespace Assets.ArgoFramework.Scripts.Core.Helpers
{
    public static class ArgoCameras
    {
        /// <summary>
        /// Returns half of the horizontal view angle in radians: the tangent of half the vertical
        /// angle, scaled by aspect. For example, 60° vertical with aspect 2 gives atan(0.577 * 2) ≈
        /// 0.857.
        /// </summary>
        public static float GetHorizontalFOVRad(this Camera camera)
        {
            float cameraFOVRad = camera.fieldOfView * Mathf.Deg2Rad;
            return Mathf.Atan(Mathf.Tan(cameraFOVRad / 2) * camera.aspect);
        }

        /// <summary>
        /// You should call this function only in case of FOV change!
        /// </summary>
        /// <returns>New inner draw area base on background size</returns>
        public static float SetBoundAndAlignBorders(Camera camera, UIWidget background, List<GameObject> rightBorders, List<GameObject> leftBorders)
        {
            float backGroundWidth = background.width * background.transform.lossyScale.x;
            float backGroundTan = Mathf.Tan(camera.GetHorizontalFOVRad());
            float deltaZ = Mathf.Abs(camera.transform.position.z - background.transform.position.z);
            // Half the background width minus half the visible width at the background's depth.
            // For example, a background 20 wide, 10 away, with tangent 0.5 gives 10 - 5 = 5.
            float borderPosShift = backGroundWidth / 2 - deltaZ * backGroundTan;
            foreach (var rightBorder in rightBorders)
            {
                deltaZ = Mathf.Abs(camera.transform.position.z - rightBorder.transform.position.z);
                // With that shift, a right border 4 away goes to x = 5 + 4 * 0.5 = 7; left borders
                // get the value mirrored about x = 0.
                rightBorder.transform.position = new Vector3(borderPosShift + deltaZ * backGroundTan, rightBorder.transform.position.y, rightBorder.transform.position.z);
            }

            foreach (var leftBorder in leftBorders)
            {
                deltaZ = Mathf.Abs(camera.transform.position.z - leftBorder.transform.position.z);
                leftBorder.transform.position = new Vector3(-borderPosShift - deltaZ * backGroundTan, leftBorder.transform.position.y, leftBorder.transform.position.z);
            }
            return borderPosShift;
        }

        public static float GetScreenWidth(Camera camera, float targetZ)
        {
            double tan = Mathf.Tan(camera.GetHorizontalFOVRad());
            float deltaZ = Mathf.Abs(camera.transform.position.z - targetZ);
            float width = (float)(2 * deltaZ * tan);
            return width;
        }

        public static T GetFirstComponentUnderClick<T>() where T : Component
        {
            var cameras = Camera.allCameras;
            for (int i = 0; i < cameras.Length; i++)
            {
                // Rays come from each camera in Camera.allCameras order, and the first hit
                // carrying T is returned; RaycastAll does not sort its hits by distance.
                var ray = cameras[i].ScreenPointToRay(UICamera.currentTouch.pos);
                var hits = Physics.RaycastAll(ray, Mathf.Infinity);
                for (int j = 0; j < hits.Length; j++)
                {
                    var tObject = hits[j].collider.transform.gameObject.GetComponent<T>();
                    if (tObject != null)
                    {
                        return tObject;
                    }
                }
            }
            return null;
        }
    }
}
