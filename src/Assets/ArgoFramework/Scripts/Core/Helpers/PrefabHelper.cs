/*
 * Instantiates prefabs, or loads them from Resources first, and parents the copy at local position
 * zero and unit scale. The parent's layer is copied when setLayer is true. Callers get back either
 * the new object or one of its components. A separate method reads text assets from Resources
 * using a file-style path.
 */
using System;
using UnityEngine;
using ArgoFramework;

namespace Assets.ArgoFramework.Scripts.Core.Helpers
{
    public static class PrefabHelper
    {
        /// <summary>
        /// The loaded asset is cast to GameObject; a missing asset gives null, which Instantiate
        /// turns into a null result.
        /// </summary>
        public static T LoadPrefab<T>(string prefabPath, GameObject parent, bool setLayer = true) where T : Component
        {
            return Instantiate<T>((GameObject)Resources.Load(prefabPath), parent, setLayer);
        }

        public static T Instantiate<T>(GameObject prefab, GameObject parent, bool setLayer = true) where T : Component
        {
            if(prefab == null)
            {
                return null;
            }
    
            GameObject obj = (GameObject)GameObject.Instantiate(prefab);
            AppendTo(parent, obj, setLayer);
            // GetComponent gives null when the copy lacks a T component, yet the copy stays in the
            // scene.
            return obj.GetComponent<T>();
        }

        public static T Instantiate<T>(this Component prefab, GameObject parent, bool setLayer = true) where T : Component
        {
            if(prefab == null)
            {
                return null;
            }

            T obj = (T)GameObject.Instantiate(prefab);
            AppendTo(parent, obj.gameObject, setLayer);
            return obj;
        }

        public static GameObject Instantiate(GameObject prefab, GameObject parent, bool setLayer = true)
        {
            if(prefab == null)
            {
                return null;
            }

            GameObject obj = (GameObject)GameObject.Instantiate(prefab);
            AppendTo(parent, obj, setLayer);
            return obj;
        }

        /// <summary>
        /// Position and scale are reset after reparenting so the object sits at the parent's origin
        /// at unit scale; local rotation is kept. A null parent throws here.
        /// </summary>
        public static void AppendTo(GameObject parent, GameObject obj, bool setLayer = true)
        {
            obj.transform.parent = parent.transform;
            if(setLayer)
            {
                LayerHelper.SetLayer(obj.transform, parent.layer);
            }

            obj.transform.localScale = new Vector3(1, 1, 1);
            obj.transform.localPosition = new Vector3(0, 0, 0);
        }

        public static string GetTextFromResources(string path)
        {
            // Resources paths leave out the file extension, so everything after the last dot is
            // cut: levels/data.txt becomes levels/data.
            int idx = path.LastIndexOf('.');
            if(idx != -1)
            {
                path = path.Substring(0, idx);
            }

            TextAsset asset = (TextAsset)Resources.Load(path, typeof(TextAsset));
            if(asset == null)
            {
                DebugController.LogWarning("Can't find text asset at path : " + path);
                return null;
            }

            return asset.text;
        }    
    }
}
