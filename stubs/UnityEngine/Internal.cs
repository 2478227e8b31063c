// Stand-in for Unity's engine API: message dispatch by reflection, serialized-field rules and tree cloning.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine.Internal
{
    // Calls script methods by name, private ones too, as Unity's messages do.
    internal static class Messages
    {
        private static readonly Dictionary<Tuple<Type, string>, MethodInfo[]> cache = new Dictionary<Tuple<Type, string>, MethodInfo[]>();
        private const BindingFlags Flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

        private static MethodInfo[] Methods(Type type, string name)
        {
            var key = Tuple.Create(type, name);
            if (cache.TryGetValue(key, out var found)) return found;
            found = new MethodInfo[0];
            for (var t = type; t != null && t != typeof(object); t = t.BaseType)
            {
                var ms = t.GetMethods(Flags).Where(m => m.Name == name && m.GetParameters().Length <= 1 && !m.IsGenericMethod).ToArray();
                if (ms.Length > 0) { found = ms; break; }
            }
            return cache[key] = found;
        }

        internal static MethodInfo Find(Type type, string name, object arg)
        {
            var ms = Methods(type, name);
            return ms.FirstOrDefault(m => m.GetParameters().Length == 1 && (arg == null ? !m.GetParameters()[0].ParameterType.IsValueType : m.GetParameters()[0].ParameterType.IsInstanceOfType(arg)))
                ?? ms.FirstOrDefault(m => m.GetParameters().Length == 0) ?? ms.FirstOrDefault();
        }

        internal static object Call(object target, string name, object arg = null) { return Invoke(target, Find(target.GetType(), name, arg), arg); }

        private static object Invoke(object target, MethodInfo m, object arg)
        {
            if (m == null) return null;
            var ps = m.GetParameters();
            object[] args = ps.Length == 0 ? null : new[] { arg ?? (ps[0].ParameterType.IsValueType ? Activator.CreateInstance(ps[0].ParameterType) : null) };
            try { return m.Invoke(target, args); }
            catch (TargetInvocationException e) { Debug.LogException(e.InnerException); return null; }
        }

        internal static void Send(IEnumerable<GameObject> targets, string name, object value, SendMessageOptions options)
        {
            bool received = false;
            foreach (var go in targets.ToArray())
            {
                if (!go || !go.activeInHierarchy) continue;
                foreach (var mb in go.components.OfType<MonoBehaviour>().ToArray())
                {
                    var m = Find(mb.GetType(), name, value);
                    if (m == null || mb.destroyed) continue;
                    received = true;
                    Invoke(mb, m, value);
                }
            }
            if (!received && options == SendMessageOptions.RequireReceiver) Debug.LogError("SendMessage " + name + " has no receiver!");
        }
    }

    // Which fields Unity serializes, and copying their values (Instantiate) with references inside a tree remapped.
    internal static class Serializer
    {
        private static readonly Dictionary<Type, FieldInfo[]> fields = new Dictionary<Type, FieldInfo[]>();
        private static readonly Dictionary<string, Type> types = new Dictionary<string, Type>();

        // Searches the loaded assemblies, loading the ones they reference (e.g. NGUI) until the type is found.
        internal static Type FindType(string name)
        {
            if (types.TryGetValue(name, out var t)) return t;
            int loaded;
            do
            {
                var all = AppDomain.CurrentDomain.GetAssemblies();
                foreach (var asm in all)
                    if ((t = asm.GetType(name)) != null) return types[name] = t;
                foreach (var asm in all)
                    foreach (var r in asm.GetReferencedAssemblies())
                        try { Assembly.Load(r); } catch (Exception) { }
                loaded = all.Length;
            }
            while (AppDomain.CurrentDomain.GetAssemblies().Length > loaded);
            return null;
        }

        internal static FieldInfo[] Fields(Type type)
        {
            if (fields.TryGetValue(type, out var found)) return found;
            var list = new List<FieldInfo>();
            for (var t = type; t != null && t != typeof(object); t = t.BaseType)
                list.AddRange(t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .Where(f => !f.IsInitOnly && !f.IsDefined(typeof(NonSerializedAttribute)) && (f.IsPublic || f.IsDefined(typeof(SerializeField), true)) && IsSerializable(f.FieldType)));
            return fields[type] = list.ToArray();
        }

        internal static bool IsSerializable(Type t)
        {
            if (t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t)) return true;
            // Nested collections such as int[][] or List<List<int>> pass this check because it
            // recurses into element types. Unity does not serialize them.
            if (t.IsArray) return t.GetArrayRank() == 1 && IsSerializable(t.GetElementType());
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return IsSerializable(t.GetGenericArguments()[0]);
            if (t.IsInterface || t.IsAbstract || t.IsGenericTypeDefinition || typeof(Delegate).IsAssignableFrom(t)) return false;
            if (t.Namespace != null && t.Namespace.StartsWith("System")) return false;
            return t.IsValueType || t.IsDefined(typeof(SerializableAttribute), false);
        }

        internal static void CopyFields(object src, object dst, Dictionary<Object, Object> map, int depth = 0)
        {
            foreach (var f in Fields(src.GetType())) f.SetValue(dst, Copy(f.GetValue(src), f.FieldType, map, depth));
        }

        // As after Unity's deserialization: no serialized string, array, list or [Serializable] object stays null.
        internal static void Complete(object target, int depth)
        {
            // Nesting stops after depth 7 here, which is eight levels counting from depth 0.
            // Unity's serialization depth limit is 10.
            if (depth > 7) return;
            foreach (var f in Fields(target.GetType()))
            {
                var t = f.FieldType;
                var v = f.GetValue(target);
                if (v == null && !typeof(Object).IsAssignableFrom(t))
                {
                    if (t == typeof(string)) v = "";
                    else if (t.IsArray) v = Array.CreateInstance(t.GetElementType(), 0);
                    else if (t.IsClass && t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null) v = Activator.CreateInstance(t, true);
                    f.SetValue(target, v);
                }
                if (v != null && t.IsClass && !(v is Object) && !(v is string) && !(v is IEnumerable)) Complete(v, depth + 1);
            }
        }

        internal static object Copy(object v, Type type, Dictionary<Object, Object> map, int depth)
        {
            if (v == null && type == typeof(string)) return "";
            if (v is Object o) return map.TryGetValue(o, out var c) ? c : o;
            if (type.IsPrimitive || type.IsEnum || type == typeof(string) || typeof(Object).IsAssignableFrom(type)) return v;
            if (type.IsArray)
            {
                var et = type.GetElementType();
                var a = (Array)v;
                var r = Array.CreateInstance(et, a?.Length ?? 0);
                for (int i = 0; i < r.Length; i++) r.SetValue(Copy(a.GetValue(i), et, map, depth), i);
                return r;
            }
            if (v is IList list)
            {
                var et = type.GetGenericArguments()[0];
                var r = (IList)Activator.CreateInstance(type);
                foreach (var e in list) r.Add(Copy(e, et, map, depth));
                return r;
            }
            // Past this cut-off, class values are returned as they are, so the clone shares them
            // with the source instead of getting its own copy.
            if (depth > 7) return v;
            if (v == null)
            {
                if (type.IsValueType || type.GetConstructor(Type.EmptyTypes) == null) return v;
                v = Activator.CreateInstance(type);
            }
            var copy = type.IsValueType ? v : Activator.CreateInstance(v.GetType(), true);
            CopyFields(v, copy, map, depth + 1);
            return copy;
        }
    }

    internal static class Cloner
    {
        internal static GameObject CloneTree(GameObject src, Dictionary<Object, Object> map)
        {
            var pairs = new List<KeyValuePair<Component, Component>>();
            var root = CloneNode(src, null, map, pairs);
            foreach (var p in pairs) Serializer.CopyFields(p.Key, p.Value, map);
            return root;
        }

        private static GameObject CloneNode(GameObject s, Transform parent, Dictionary<Object, Object> map, List<KeyValuePair<Component, Component>> pairs)
        {
            var g = new GameObject(s.name, false) { layer = s.layer, tag = s.tag };
            if (!s.activeSelf) g.SetActive(false);
            map[s] = g;
            map[s.transform] = g.transform;
            g.transform.SetParentRaw(parent);
            g.transform.localPosition = s.transform.localPosition;
            g.transform.localRotation = s.transform.localRotation;
            g.transform.localScale = s.transform.localScale;
            foreach (var c in s.components)
            {
                if (c is Transform || c.destroyed) continue;
                var copy = (Component)Activator.CreateInstance(c.GetType(), true);
                copy.go = g;
                if (c is Behaviour b) ((Behaviour)copy).enabled = b.enabled;
                g.components.Add(copy);
                map[c] = copy;
                pairs.Add(new KeyValuePair<Component, Component>(c, copy));
            }
            foreach (var child in s.transform.children) CloneNode(child.gameObject, g.transform, map, pairs);
            return g;
        }
    }
}
