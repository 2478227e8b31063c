// Stand-in for Unity's engine API: Resources, reading the game's data copied beside the build (formats: see README).
using System;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public static class Resources
    {
        // <output>/Resources; tests may point it elsewhere.
        public static string Root { get; set; } = Path.Combine(AppContext.BaseDirectory, "Resources");

        internal static void UnloadAll() { Internal.AssetLoader.Clear(); }

        public static Object Load(string path) { return Load(path, typeof(Object)); }
        public static T Load<T>(string path) where T : Object { return (T)Load(path, typeof(T)); }

        /// <summary>
        /// A path with no matching asset gives AssetLoader.Placeholder's result here, where Unity's
        /// Resources.Load returns null.
        /// </summary>
        public static Object Load(string path, Type type) { return Found(path, type) ?? Internal.AssetLoader.Placeholder(path, type); }

        private static Object Found(string path, Type type)
        {
            var asset = Internal.AssetLoader.Load(path);
            if (asset is GameObject go && typeof(Component).IsAssignableFrom(type)) return go.GetComponent(type);
            return type.IsInstanceOfType(asset) ? asset : null;
        }

        public static Object[] LoadAll(string path) { return LoadAll(path, typeof(Object)); }
        public static T[] LoadAll<T>(string path) where T : Object { return LoadAll(path, typeof(T)).Cast<T>().ToArray(); }

        public static Object[] LoadAll(string path, Type type)
        {
            return Internal.AssetLoader.PathsUnder(path).Select(p => Found(p, type)).Where(o => o != null).ToArray();
        }

        public static void UnloadAsset(Object assetToUnload) { Internal.AssetLoader.Forget(assetToUnload); }
        /// <summary>
        /// Unloads nothing and reports done at once, where Unity's call does its work
        /// asynchronously.
        /// </summary>
        public static AsyncOperation UnloadUnusedAssets() { return new AsyncOperation { isDone = true }; }
    }
}
