/*
 * Helpers for NGUI and Unity transforms. They give the UI root's width in virtual pixels, add a
 * new or prefab-made child under a transform with scale, local position and layer reset to match
 * the parent, and keep a static path-keyed cache of prefabs loaded through Resources. They also
 * destroy all children and check hits against NGUI panels. AppendPrefab goes through CachePrefab,
 * so a prefab stays loaded until UncachePrefab or ClearPrefabCache drops it.
 */
using UnityEngine;
using System.Collections.Generic;
using ArgoFramework;

namespace Assets.ArgoFramework.Scripts.Core.Helpers
{
    public static class ArgoHelper
    {
        public static float GetActiveWidth(this UIRoot root)
        {
            // Scales the screen width by the root's height ratio. For example, a 1920×1080 screen
            // with activeHeight 720 gives 1920 * 720 / 1080 = 1280.
            return (float)Screen.width * ((float)root.activeHeight / Screen.height);
        }

        public static T AppendObject<T>(this Transform trans, string name) where T : MonoBehaviour
        {
            GameObject newObject = new GameObject(name);
            newObject.transform.parent = trans;
            newObject.transform.localScale = new Vector3(1, 1, 1);
            newObject.transform.localPosition = new Vector3(0, 0, 0);
            newObject.layer = trans.gameObject.layer;
            return newObject.AddComponent<T>();
        }

        /// <summary>
        /// Shared by all callers; entries are added only for paths whose Resources.Load returned an
        /// object.
        /// </summary>
        private static Dictionary<string, GameObject> prefabCache = new Dictionary<string, GameObject>();
        public enum CacheResult
        {
            Cached,
            Uncached,
            PrefabMissing
        }
        /// <summary>
        /// Returns Cached when the path is already cached or now loads, and PrefabMissing when the
        /// load yields null; it never returns Uncached.
        /// </summary>
        public static CacheResult CachePrefab(string pathToPrefab)
        {
            CacheResult result = CacheResult.PrefabMissing;

            if (!prefabCache.ContainsKey(pathToPrefab))
            {
                GameObject prefab = (GameObject)Resources.Load(pathToPrefab);

                if (prefab != null)
                {
                    prefabCache.Add(pathToPrefab, prefab);
                    result = CacheResult.Cached;
                }
            }
            else
            {
                result = CacheResult.Cached;
            }

            return result;
        }
        /// <summary>
        /// Returns PrefabMissing whenever the path was not in the cache, even if a prefab exists at
        /// that path.
        /// </summary>
        public static CacheResult UncachePrefab(string pathToPrefab)
        {
            CacheResult result = CacheResult.PrefabMissing;

            if (prefabCache.ContainsKey(pathToPrefab))
            {
                prefabCache.Remove(pathToPrefab);
                result = CacheResult.Uncached;
            }
            return result;
        }
        public static void ClearPrefabCache()
        {
            prefabCache.Clear();
        }

        public static T AppendPrefab<T>(this Transform trans, string pathToPrefab) where T : MonoBehaviour
        {
            CacheResult cacheResult = CachePrefab(pathToPrefab);
            if (cacheResult == CacheResult.PrefabMissing)
            {
                global::ArgoFramework.DebugController.LogError("Requested prefab missing at path: " + pathToPrefab);
                return null;
            }

            GameObject addedObject = (GameObject)GameObject.Instantiate(prefabCache[pathToPrefab]);
            T monoScript = addedObject.GetComponent<T>();
            // When the prefab's root lacks T, the new instance is destroyed and the null from
            // GetComponent is returned.
            if (monoScript == null)
            {
                global::ArgoFramework.DebugController.LogError("Requested prefab has a type different from expected!");
                GameObject.Destroy(addedObject);
            }
            else
            {
                monoScript.transform.parent = trans;
                monoScript.transform.localScale = new Vector3(1, 1, 1);
                monoScript.transform.localPosition = new Vector3(0, 0, 0);
                monoScript.transform.SetLayer(trans.gameObject.layer);
            }
            
            return monoScript;
        }

        public static void DestroyChildren(this Transform transform)
        {
            List<GameObject> childsToDestroy = new List<GameObject>();
            // Children are collected first and destroyed afterwards. Destroy is deferred to the
            // end of the frame, so they are still listed as children until then.
            foreach (Transform child in transform)
            {
                childsToDestroy.Add(child.gameObject);
            }

            for (int i = 0; i < childsToDestroy.Count; i++)
            {
                GameObject.Destroy(childsToDestroy[i]);
            }
        }

        public static List<GameObject> GetGameObjects<T>(List<T> monoBehaviours) where T: MonoBehaviour 
        {
            List<GameObject> gameObjects = new List<GameObject>();
            foreach (var monoBehaviour in monoBehaviours)
            {
                gameObjects.Add(monoBehaviour.gameObject);
            }
            return gameObjects;
        }

        public static bool IsVisible(RaycastHit hit)
        {
            // A hit with no UIPanel above it counts as visible; otherwise the panel's IsVisible
            // decides for the hit point.
            UIPanel panel = NGUITools.FindInParents<UIPanel>(hit.collider.gameObject);
            if (panel == null || panel.IsVisible(hit.point))
            {
                return true;
            }

            return false;
        }
    }
}
