using ArgoFramework;

namespace Assets.ArgoFramework.Scripts.Core.Singletons
{
    using UnityEngine;

    /// <summary>
    /// Finds a T in the scene or creates an empty GameObject carrying it, kept across scene loads.
    /// </summary>
    public abstract class Singleton<T> : SingletonImpl where T : SingletonImpl
    {
        /// <summary>
        /// Singleton instance. Lock flag ensures thread safety
        /// </summary>
        private static object _lock = new object();

        /// <summary>
        /// Because Singleton isn't destroyed immediately when . (A very interesting thread at http://forum.unity3d.com/threads/18926-How-to-actually-destroy-a-singleton.)
        /// it seems that when OnDestroy is called, Unity doesn't consider the script truly destroyed until some unspecified time has passed (i.e. Unity indeed waits for some "garbage collection" criteria to be met).
        /// This makes sense  the example used at Unity + the first few seconds of applicationQuit should be quite laggy anyway.
        /// This (applicationIsQuitting Check) is the easiest way to solve the problem.
        /// </summary>
        private static bool applicationIsQuitting = false;

        private static T _instance;

        /// <summary>
        /// Public instance
        /// </summary>
        public static T Instance
        {
            get
            {
                // Returns null quietly after any singleton of this type has been destroyed.
                if(applicationIsQuitting) {
                    return null;
                }

                lock (_lock)
                {
                    if (_instance == null)
                    {
                        _instance = (T)FindObjectOfType(typeof(T));

                        // With duplicates the first object found is kept and the others are not
                        // destroyed.
                        if (FindObjectsOfType(typeof(T)).Length > 1)
                        {
                            DebugController.Log<SingletonLogContext>("Something went really wrong " +
                                " - there should never be more than 1 singleton!" +
                                " Reopenning the scene might fix it.");
                            return _instance;
                        }

                        if (_instance == null)
                        {
                            GameObject instance = new GameObject();
                            instance.name = "(singleton) " + typeof(T).ToString();
                            DontDestroyOnLoad(instance);

                            _instance = instance.AddComponent<T>();
                            // RequireReceiver makes a missing Init method an error, so every T
                            // must define Init.
                            instance.SendMessage("Init", instance, SendMessageOptions.RequireReceiver);
                            DebugController.Log<SingletonLogContext>("An instance of " + typeof(T) +
                                " is needed in the scene, so '" + instance +
                                "' was created with DontDestroyOnLoad.");
                        } else {
                            DebugController.Log<SingletonLogContext>("Using instance already created: " +
                                _instance.gameObject.name);
                        }
                    }

                    return _instance;
                }
            }
        }

        protected Singleton() { }

        /// <summary>
        /// Subclasses that override this must call the base, or Instance may recreate the object
        /// during shutdown.
        /// </summary>
        protected virtual void OnDestroy()
        {
            applicationIsQuitting = true;
        }
    }
}
