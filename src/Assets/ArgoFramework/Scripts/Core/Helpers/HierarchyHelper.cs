/*
 * Walks Unity transform hierarchies to toggle objects, shift or rebase UIWidget depths, and gather
 * child game objects or components. The GetAll methods call GetComponentsInChildren with inactive
 * objects included, so results contain the roots themselves and hidden descendants.
 * GetFirstChildWidgets instead stops going down a branch at the first UIRect it meets.
 */
using System.Collections.Generic;
using UnityEngine;
using ArgoFramework;

namespace Assets.ArgoFramework.Scripts.Core.Helpers
{
    public static class HierarchyHelper
    {
        public static void SetActive(bool state, params MonoBehaviour[] objects)
        {
            foreach (var obj in objects)
            {
                obj.gameObject.SetActive(state);
            }
        }

        public static void SetActive(bool state, params GameObject[] objects)
        {
            foreach (var obj in objects)
            {
                obj.SetActive(state);
            }
        }

        public static void ShiftChildrenWidgetsDepth(GameObject root, int deltaDeapth)
        {
            // Includes the root's own widgets, but skips inactive children because includeInactive
            // is not set.
            var widgets = root.GetComponentsInChildren<UIWidget>();
            foreach (var widget in widgets)
            {
                widget.depth += deltaDeapth;
            }
        }

        public static void SetHundredRelativeChildrenWidgetsDepth(GameObject root, int deltaDeapth)
        {
            var widgets = root.GetComponentsInChildren<UIWidget>();
            // Integer division truncates the delta to whole hundreds, so 250 becomes 200 and -150
            // becomes -100.
            int deltaHunderds = deltaDeapth / 100;
            deltaDeapth = deltaHunderds * 100;
            foreach (var widget in widgets)
            {
                // Keeps each depth's remainder within its hundred and replaces the hundreds part.
                // For example, depth 312 with delta 250 becomes 12 + 200 = 212, while a negative
                // depth keeps a negative remainder.
                int hundreds = widget.depth % 100;
                widget.depth = hundreds + deltaDeapth;
            }
        }

        public static List<GameObject> GetAllChildWidgets(IEnumerable<GameObject> source)
        {
            var list = new List<GameObject>();
            foreach(var goo in source)
            {
                // true includes inactive descendants. A game object is added once per widget on it
                // and once per source containing it, so nested sources give duplicates.
                var sourceWidgets = goo.GetComponentsInChildren<UIWidget>(true);
                foreach(var widget in sourceWidgets)
                {
                    list.Add(widget.gameObject);
                }
            }
            return list;
        }

        public static List<GameObject> GetAllChildWidgets(params GameObject[] source)
        {
            var list = new List<GameObject>();
            foreach (var goo in source)
            {
                var sourceWidgets = goo.GetComponentsInChildren<UIWidget>(true);
                foreach (var widget in sourceWidgets)
                {
                    list.Add(widget.gameObject);
                }
            }
            return list;
        }

        /// <summary>
        /// Does the same walk as GetAllChildWidgets, but for any component type T, and returns the
        /// game objects that hold them.
        /// </summary>
        public static List<GameObject> GetAllChildWithComponent<T>(params GameObject[] source) where T : Component
        {
            var list = new List<GameObject>();
            foreach (var goo in source)
            {
                var sourceWidgets = goo.GetComponentsInChildren<T>(true);
                foreach (T widget in sourceWidgets)
                {
                    list.Add(widget.gameObject);
                }
            }
            return list;
        }

        public static List<T> GetAllChildWidgets<T>(IEnumerable<GameObject> source) where T : Component
        {
            var list = new List<T>();
            foreach (var goo in source)
            {
                var sourceWidgets = goo.GetComponentsInChildren<T>(true);
                foreach (var widget in sourceWidgets)
                {
                    list.Add((T)widget);
                }
            }
            return list;
        }

        public static List<T> GetAllChildWidgets<T>(params GameObject[] source) where T : Component
        {
            var list = new List<T>();
            foreach (var goo in source)
            {
                var sourceWidgets = goo.GetComponentsInChildren<T>(true);
                foreach (var widget in sourceWidgets)
                {
                    list.Add((T)widget);
                }
            }
            return list;
        }

        /// <summary>
        /// For each source component, collects the topmost UIRect on every branch below it,
        /// including the component's own object if that object has one.
        /// </summary>
        public static List<GameObject> GetFirstChildWidgets(IEnumerable<Component> source)
        {
            var list = new List<GameObject>();
            foreach (var goo in source)
            {
                var lookUp = GetFirstComponentsInChildren<UIRect>(goo.gameObject);
                foreach (UIRect widget in lookUp)
                {
                    list.Add(widget.gameObject);
                }
            }
            return list;
        }

        public static List<T> GetFirstComponentsInChildren<T>(GameObject gameObject) where T : MonoBehaviour
        {
            var components = new List<T>();
            GetFirstComponentsInChildrenInternal(gameObject, components);
            return components;
        }

        private static void GetFirstComponentsInChildrenInternal<T>(GameObject gameObject, List<T> components) where T : MonoBehaviour
        {
            // Checks this object only. Finding one ends the branch, so UIRects nested beneath it
            // are not collected, while inactive children are still visited.
            var component = gameObject.GetComponent<T>();
            if (component != null)
            {
                components.Add(component);
            }
            else
            {
                foreach (Transform child in gameObject.transform)
                {
                    GetFirstComponentsInChildrenInternal<T>(child.gameObject, components);
                }
            }
        }
    }
}
