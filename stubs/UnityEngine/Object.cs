// Stand-in for Unity's engine API: UnityEngine.Object (identity, Instantiate, Destroy, Find); a destroyed object equals null.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.Internal;

namespace UnityEngine
{
    /// <summary>
    /// Emulates Unity object identity: each object gets a new negative id, and a destroyed object
    /// compares equal to null through ==, Equals and the bool conversion. Instantiate and Destroy
    /// hand the work to Engine.
    /// </summary>
    [Serializable]
    public class Object
    {
        private static int lastId;
        private int id = --lastId;
        internal bool destroyed;
        private string objectName = "";

        public virtual string name { get { return objectName; } set { objectName = value; } }
        public int GetInstanceID() { return id; }

        public override string ToString() { return name + " (" + GetType().FullName + ")"; }
        public override bool Equals(object other) { return other is Object o ? this == o : other == null && destroyed; }
        public override int GetHashCode() { return id; }

        private static bool IsNull(Object o) { return ReferenceEquals(o, null) || o.destroyed; }
        public static bool operator ==(Object a, Object b) { return IsNull(a) ? IsNull(b) : !IsNull(b) && ReferenceEquals(a, b); }
        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public static implicit operator bool(Object o) { return !IsNull(o); }

        // A shallow copy with a new identity (assets such as materials and settings objects).
        internal virtual Object CloneObject()
        {
            var c = (Object)MemberwiseClone();
            c.id = --lastId;
            return c;
        }

        public static Object Instantiate(Object original)
        {
            if (IsNull(original)) throw new ArgumentException("The Object you want to instantiate is null.");
            GameObject go = original as GameObject ?? (original as Component)?.gameObject;
            if (go == null)
            {
                var c = original.CloneObject();
                c.name = original.name + "(Clone)";
                return c;
            }
            var map = new Dictionary<Object, Object>();
            var clone = Cloner.CloneTree(go, map);
            clone.name = go.name + "(Clone)";
            Engine.Register(clone);
            return map[original];
        }

        public static T Instantiate<T>(T original) where T : Object { return (T)Instantiate((Object)original); }

        public static void Destroy(Object obj) { Destroy(obj, 0f); }
        public static void Destroy(Object obj, float t) { if (!IsNull(obj)) Engine.DestroyLater(obj, t); }
        public static void DestroyImmediate(Object obj) { if (!IsNull(obj)) Engine.DestroyNow(obj); }

        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target as GameObject ?? (target as Component)?.gameObject;
            // This marks the root of the given object's hierarchy, unlike Unity, which only acts
            // on root GameObjects and warns for others.
            if (go != null) go.transform.root.gameObject.dontDestroyOnLoad = true;
        }

        public static Object[] FindObjectsOfType(Type type)
        {
            var found = new List<Object>();
            foreach (var go in Engine.SceneObjects())
            {
                if (!go.activeInHierarchy) continue;
                if (type.IsInstanceOfType(go)) found.Add(go);
                found.AddRange(go.components.Where(type.IsInstanceOfType));
            }
            found.AddRange(Engine.LooseObjects().Where(type.IsInstanceOfType));
            return found.ToArray();
        }

        public static T[] FindObjectsOfType<T>() where T : Object { return FindObjectsOfType(typeof(T)).Cast<T>().ToArray(); }
        public static Object FindObjectOfType(Type type) { return FindObjectsOfType(type).FirstOrDefault(); }
        public static T FindObjectOfType<T>() where T : Object { return (T)FindObjectOfType(typeof(T)); }
    }
}

namespace UnityEngine
{
    public class MissingComponentException : SystemException
    {
        public MissingComponentException(string message) : base(message) { }
    }
}
