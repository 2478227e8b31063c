/*
 * Casts a ray from targetCamera through the current UICamera touch position. It returns the first
 * hit, in RaycastAll's order, whose GameObject has a T component, or null if none has one.
 */
using UnityEngine;

namespace Assets.ArgoFramework.Scripts.Core.Helpers
{
    public static class RaycastHelper
    {
        public static T GetRaycastTarget<T>(Camera targetCamera) where T : MonoBehaviour
        {
            Ray ray = targetCamera.ScreenPointToRay(new Vector3(UICamera.currentTouch.pos.x, UICamera.currentTouch.pos.y, 0));
            RaycastHit[] hits = Physics.RaycastAll(ray, Mathf.Infinity);
            foreach (RaycastHit hit in hits)
            {
                T component = hit.collider.transform.gameObject.GetComponent<T>();
                if (component != null)
                {
                    return component;
                }
            }

            return null;
        }
    }
}
