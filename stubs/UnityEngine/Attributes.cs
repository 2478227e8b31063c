// Stand-in for Unity's engine API: attributes, UnityEvent/UnityAction, Button.ButtonClickedEvent and scene loading.
using System;
using System.Collections.Generic;
using UnityEngine.Internal;

namespace UnityEngine
{
    [AttributeUsage(AttributeTargets.Field)] public sealed class SerializeField : Attribute { }
    [AttributeUsage(AttributeTargets.Class)] public sealed class ExecuteInEditMode : Attribute { }
    [AttributeUsage(AttributeTargets.Class)] public sealed class DisallowMultipleComponent : Attribute { }
    [AttributeUsage(AttributeTargets.Method, AllowMultiple = true)] public sealed class ContextMenu : Attribute { public ContextMenu(string itemName) { } }
    [AttributeUsage(AttributeTargets.Field, AllowMultiple = true)] public class PropertyAttribute : Attribute { }
    public sealed class TextAreaAttribute : PropertyAttribute { }
    public sealed class RangeAttribute : PropertyAttribute { public RangeAttribute(float min, float max) { } }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public sealed class RequireComponent : Attribute
    {
        public Type m_Type0;
        public RequireComponent(Type requiredComponent) { m_Type0 = requiredComponent; }
    }
}

namespace UnityEngine.Serialization
{
    [AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
    public sealed class FormerlySerializedAsAttribute : Attribute
    {
        public FormerlySerializedAsAttribute(string oldName) { this.oldName = oldName; }
        public string oldName { get; }
    }
}

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0, T1>(T0 arg0, T1 arg1);

    [Serializable]
    public abstract class UnityEventBase
    {
        protected readonly List<Delegate> listeners = new List<Delegate>();
    }

    // Runtime listeners only (they are not serialized, so a clone starts without them, as in Unity).
    [Serializable]
    public class UnityEvent : UnityEventBase
    {
        public void AddListener(UnityAction call) { listeners.Add(call); }
        public void Invoke() { foreach (UnityAction a in listeners.ToArray()) a(); }
    }
}

namespace UnityEngine.UI
{
    public class Button : MonoBehaviour
    {
        [Serializable]
        public class ButtonClickedEvent : Events.UnityEvent { }
    }
}

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode { Single = 0, Additive = 1 }

    public struct Scene
    {
        public string name { get; internal set; }
    }

    // No engine scenes exist here: loading a scene (not additively) destroys the objects that are not
    // DontDestroyOnLoad and adds none; the host may build a scene's objects in sceneLoaded. The
    // AsyncOperation completes on the next frame.
    public static class SceneManager
    {
        public static event Events.UnityAction<Scene, LoadSceneMode> sceneLoaded;

        public static AsyncOperation LoadSceneAsync(string sceneName) { return LoadSceneAsync(sceneName, LoadSceneMode.Single); }

        public static AsyncOperation LoadSceneAsync(string sceneName, LoadSceneMode mode)
        {
            // The scene is unloaded and sceneLoaded is raised inside this call, before the
            // operation is returned, unlike Unity, which does the load later and raises
            // sceneLoaded only when it finishes.
            Load(new Scene { name = sceneName }, mode);
            var op = new AsyncOperation();
            Engine.AddOperation(op);
            return op;
        }

        private static void Load(Scene scene, LoadSceneMode mode)
        {
            Debug.Log("Loading scene '" + scene.name + "' (" + mode + ")");
            if (mode == LoadSceneMode.Single)
            {
                foreach (var go in Engine.SceneObjects())
                    if (go.transform.parent == null && !go.dontDestroyOnLoad && go) Object.DestroyImmediate(go);
            }
            sceneLoaded?.Invoke(scene, mode);
        }
    }
}
