// Stand-in for Unity's engine API: builds assets from the Resources files (.asset.json, .prefab.json, text; see README).
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using Newtonsoft.Json.Linq;
using UnityEngine.Serialization;

namespace UnityEngine.Internal
{
    /// <summary>
    /// Resolves Resources paths to files under Resources.Root and builds objects from them, caching
    /// one result per path; a path that finds nothing is cached as null too, and a destroyed asset
    /// is built again. Prefab JSON is built node by node first, and only after the whole tree
    /// exists are the components' fields filled, so a $ref can point at any node of the tree. A
    /// .asset.json file gives a ScriptableObject whose fields are filled by reflection through
    /// Convert.
    /// </summary>
    internal static class AssetLoader
    {
        private static readonly Dictionary<string, Object> cache = new Dictionary<string, Object>(StringComparer.OrdinalIgnoreCase);
        private static readonly Dictionary<string, Object> placeholders = new Dictionary<string, Object>(StringComparer.OrdinalIgnoreCase);
        private const BindingFlags AnyInstance = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

        internal static void Clear() { cache.Clear(); placeholders.Clear(); }
        internal static void Forget(Object asset) { foreach (var k in cache.Where(p => p.Value == (object)asset).Select(p => p.Key).ToArray()) cache.Remove(k); }

        private static string Normalize(string path)
        {
            path = path.Replace('\\', '/').Trim('/');
            return path.StartsWith("Resources/", StringComparison.OrdinalIgnoreCase) ? path.Substring(10) : path;
        }

        // "A/B" is A/B.prefab.json, A/B.asset.json or A/B.<ext>.
        private static string ResourcePath(string file)
        {
            var rel = Path.GetRelativePath(Resources.Root, file).Replace('\\', '/');
            foreach (var ext in new[] { ".prefab.json", ".asset.json" })
                if (rel.EndsWith(ext, StringComparison.OrdinalIgnoreCase)) return rel.Substring(0, rel.Length - ext.Length);
            var dot = rel.LastIndexOf('.');
            return dot > rel.LastIndexOf('/') ? rel.Substring(0, dot) : rel;
        }

        private static string FindFile(string path)
        {
            var dir = Path.Combine(Resources.Root, Path.GetDirectoryName(path) ?? "");
            if (!Directory.Exists(dir)) return null;
            return Directory.GetFiles(dir).Where(f => !f.EndsWith(".meta")).FirstOrDefault(f => string.Equals(ResourcePath(f), path, StringComparison.OrdinalIgnoreCase));
        }

        internal static IEnumerable<string> PathsUnder(string path)
        {
            path = Normalize(path);
            var dir = Path.Combine(Resources.Root, path);
            if (!Directory.Exists(dir)) return new[] { path };
            return Directory.GetFiles(dir, "*", SearchOption.AllDirectories).Where(f => !f.EndsWith(".meta")).Select(ResourcePath).Distinct().OrderBy(p => p).ToArray();
        }

        internal static Object Load(string path)
        {
            path = Normalize(path);
            if (cache.TryGetValue(path, out var found) && (found == null || !found.destroyed)) return found;
            cache[path] = null;
            var file = FindFile(path);
            Object asset = null;
            if (file != null)
            {
                try { asset = Build(file); }
                catch (Exception e) { Debug.LogError("Resources: cannot load " + file + ": " + e.Message); }
                if (asset != null) asset.name = Path.GetFileName(path);
            }
            return cache[path] = asset;
        }

        // Art and sound that don't exist here: a blank stand-in, named after the path (one per path and type).
        internal static Object Placeholder(string path, Type type)
        {
            string name = Path.GetFileName(Normalize(path)), key = Normalize(path) + "|" + type.FullName;
            if (placeholders.TryGetValue(key, out var made) && made) return made;
            Object o = null;
            if (typeof(Texture).IsAssignableFrom(type) && type.IsAssignableFrom(typeof(Texture2D))) o = new Texture2D(4, 4);
            else if (type == typeof(AudioClip)) o = AudioClip.Create(name, 0, 1, 44100, false);
            else if (type == typeof(Material)) o = new Material(Shader.Find("Diffuse"));
            else if (type == typeof(Font)) o = new Font(name);
            else if (type == typeof(Mesh)) o = new Mesh();
            if (o == null) return null;
            o.name = name;
            return placeholders[key] = o;
        }

        private static Object Build(string file)
        {
            if (file.EndsWith(".asset.json", StringComparison.OrdinalIgnoreCase)) return BuildAsset(JObject.Parse(File.ReadAllText(file)));
            if (file.EndsWith(".prefab.json", StringComparison.OrdinalIgnoreCase))
            {
                var filler = new Filler(null);
                var root = filler.BuildNode(JObject.Parse(File.ReadAllText(file)), null);
                filler.root = root;
                filler.FillPending();
                return root;
            }
            // Any other file becomes a TextAsset of its raw bytes, whatever its extension; Unity
            // imports only text-like extensions such as .txt, .json or .bytes as TextAsset.
            return new TextAsset(File.ReadAllBytes(file));
        }

        // A settings object from its JSON (also used for the assets of a bundle).
        internal static ScriptableObject BuildAsset(JObject json)
        {
            var so = (ScriptableObject)Activator.CreateInstance(TypeOf(json), true);
            new Filler(null).Fill(so, json);
            Messages.Call(so, "Awake");
            Messages.Call(so, "OnEnable");
            return so;
        }

        private static Type TypeOf(JObject json)
        {
            var name = (string)json["$type"];
            return Serializer.FindType(name) ?? throw new Exception("unknown type " + name);
        }

        private sealed class Filler
        {
            internal GameObject root;
            private readonly List<KeyValuePair<Component, JObject>> pending = new List<KeyValuePair<Component, JObject>>();

            internal Filler(GameObject root) { this.root = root; }

            internal GameObject BuildNode(JObject node, Transform parent)
            {
                var go = new GameObject((string)node["name"] ?? "GameObject", false);
                go.transform.SetParentRaw(parent);
                if (node["active"] != null && !(bool)node["active"]) go.SetActive(false);
                go.tag = (string)node["tag"] ?? "Untagged";
                go.layer = (int?)node["layer"] ?? 0;
                if (node["position"] is JObject p) go.transform.localPosition = (Vector3)Convert(p, typeof(Vector3));
                if (node["rotation"] is JObject r) go.transform.localEulerAngles = (Vector3)Convert(r, typeof(Vector3));
                if (node["scale"] is JObject s) go.transform.localScale = (Vector3)Convert(s, typeof(Vector3));
                var fromJson = new HashSet<Component>();
                foreach (JObject c in node["components"] ?? new JArray())
                {
                    var type = TypeOf(c);
                    // A component that RequireComponent already added is reused.
                    var comp = go.components.FirstOrDefault(x => x.GetType() == type && !fromJson.Contains(x)) ?? go.AddComponent(type);
                    fromJson.Add(comp);
                    pending.Add(new KeyValuePair<Component, JObject>(comp, c));
                }
                foreach (JObject child in node["children"] ?? new JArray()) BuildNode(child, go.transform);
                return go;
            }

            internal void FillPending()
            {
                foreach (var p in pending) Fill(p.Key, p.Value);
            }

            internal void Fill(object target, JObject json)
            {
                var type = target.GetType();
                foreach (var prop in json.Properties())
                {
                    if (prop.Name.StartsWith("$")) continue;
                    var field = Serializer.Fields(type).FirstOrDefault(f => f.Name == prop.Name)
                        ?? Serializer.Fields(type).FirstOrDefault(f => f.GetCustomAttributes<FormerlySerializedAsAttribute>().Any(a => a.oldName == prop.Name))
                        ?? FieldNamed(type, prop.Name);
                    if (field != null) { field.SetValue(target, Convert(prop.Value, field.FieldType)); continue; }
                    var property = type.GetProperty(prop.Name, AnyInstance);
                    if (property != null && property.CanWrite) property.SetValue(target, Convert(prop.Value, property.PropertyType));
                    else Debug.LogWarning("Resources: " + type.FullName + " has no field '" + prop.Name + "'");
                }
                Serializer.Complete(target, 0);
            }

            private static FieldInfo FieldNamed(Type type, string name)
            {
                for (var t = type; t != null; t = t.BaseType)
                {
                    var f = t.GetField(name, AnyInstance | BindingFlags.DeclaredOnly);
                    if (f != null) return f;
                }
                return null;
            }

            private object Convert(JToken token, Type type)
            {
                if (token == null || token.Type == JTokenType.Null) return type.IsValueType ? Activator.CreateInstance(type) : null;
                if (token is JObject obj)
                {
                    if (obj["$resource"] != null)
                    {
                        var path = (string)obj["$resource"];
                        var asset = Resources.Load(path, typeof(Component).IsAssignableFrom(type) ? type : typeof(Object));
                        return type.IsInstanceOfType(asset) ? asset : Placeholder(path, type);
                    }
                    if (obj["$ref"] != null)
                    {
                        var t = ((string)obj["$ref"]).Length == 0 ? root.transform : root.transform.Find((string)obj["$ref"]);
                        if (t == null) return null;
                        if (obj["$component"] != null) return t.gameObject.GetComponent(Serializer.FindType((string)obj["$component"]));
                        return typeof(Component).IsAssignableFrom(type) ? t.GetComponent(type) : (object)t.gameObject;
                    }
                    if (obj["$type"] != null && !typeof(Object).IsAssignableFrom(type)) type = TypeOf(obj);
                    if (typeof(Object).IsAssignableFrom(type)) return null;
                    var value = Activator.CreateInstance(type, true);
                    Fill(value, obj);
                    return value;
                }
                if (token is JArray array)
                {
                    var et = type.IsArray ? type.GetElementType() : type.GetGenericArguments()[0];
                    var items = array.Select(x => Convert(x, et)).ToList();
                    if (type.IsArray)
                    {
                        var a = Array.CreateInstance(et, items.Count);
                        for (int i = 0; i < items.Count; i++) a.SetValue(items[i], i);
                        return a;
                    }
                    var list = (IList)Activator.CreateInstance(type);
                    foreach (var x in items) list.Add(x);
                    return list;
                }
                return token.ToObject(type);
            }
        }
    }
}
