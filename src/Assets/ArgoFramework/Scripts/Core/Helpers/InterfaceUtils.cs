/*
 * Finds components through a type T, which may be an interface, by using GetComponent(Type).
 * GetChildInterfaces walks all descendants depth first but not the parent itself. GetInterfaces
 * checks a list of objects and logs any that lack T. GetInterface checks a single object and, when
 * required, reports a missing component through ExceptionHelper.
 */
using UnityEngine;
using System.Collections.Generic;
using ArgoFramework;

namespace Assets.ArgoFramework.Scripts.Core.Helpers
{
    public static class InterfaceUtils
    {
        public static List<T> GetChildInterfaces<T>(GameObject parent) where T : class
        {
            var interfaces = new List<T>();
            InterfaceUtils.addChildInterfaces(parent.transform, interfaces);
            return interfaces;
        }

        private static void addChildInterfaces<T>(Transform parent, List<T> interfaces)
            where T : class
        {
            // Inactive children are visited too, and only the first matching component on each
            // object is taken.
            for (var i = 0; i < parent.transform.childCount; i++)
            {
                var childGameObject = parent.transform.GetChild(i);

                if (null != childGameObject)
                {
                    var newInterface = childGameObject.GetComponent(typeof(T)) as T;
                    if (null != newInterface)
                    {
                        interfaces.Add(newInterface);
                    }

                    addChildInterfaces(childGameObject, interfaces);
                }
            }
        }

        public static List<T> GetInterfaces<T>(List<GameObject> objects, bool required = true) where T : class
        {
            var interfaces = new List<T>();
            foreach (var obj in objects)
            {
                var newInterface = obj.GetComponent(typeof(T)) as T;
                if (null == newInterface)
                {
                    // Objects without T are left out, so the result can be shorter than objects
                    // and its indices no longer line up. With required false, they are skipped
                    // silently.
                    if (required)
                    {
                        DebugController.LogError("Error! InterfaceUtils.GetInterfaces() - invalid object interface<" + typeof(T) + "> in gameObject = " + obj.name);
                    }
                }
                else
                {
                    interfaces.Add(newInterface);
                }
            }
            return interfaces;
        }

        public static T GetInterface<T>(GameObject obj, bool required = false) where T : class
        {
            var newInterface = obj.GetComponent(typeof(T)) as T;
            if (null == newInterface)
            {
                if (required)
                {
                    // Throws in debug builds; in other builds it only logs, and the method returns
                    // null.
                    ExceptionHelper.MaybeThrow(new MissingComponentException(
                        "Error! InterfaceUtils.GetInterface() - invalid object interface<" + typeof(T) + "> in gameObject = " + obj.name));
                }
            }
            return newInterface;
        }
    }
}
