using ArgoFramework;

namespace Assets.ArgoFramework.Scripts.Core.Singletons
{
    using UnityEngine;

    /// <summary>
    /// Specific singleton for prefab
    /// </summary>
    /// <typeparam name="T"></typeparam>
    /// <typeparam name="P"></typeparam>
    public abstract class PrefabSingleton<T, P> : SingletonImpl where T : SingletonImpl where P : IPrefabPath, new()
    {
        /// <summary>
        /// Singleton instance. Lock flag ensures thread safety
        /// </summary>
        private static object _lock = new object ();

        /// <summary>
        /// Because Singleton isn't destroyed immediately when . (A very interesting thread at http://forum.unity3d.com/threads/18926-How-to-actually-destroy-a-singleton.)
        /// it seems that when OnDestroy is called, Unity doesn't consider the script truly destroyed until some unspecified time has passed (i.e. Unity indeed waits for some "garbage collection" criteria to be met).
        /// This makes sense  the example used at Unity + the first few seconds of applicationQuit should be quite laggy anyway.
        /// This (applicationIsQuitting Check) is the easiest way to solve the problem.
        /// </summary>
        private static bool	applicationIsQuitting = false;

        /// <summary>
        /// Set when the application quits, before objects are destroyed, so that only a destroy during quit sets
        /// applicationIsQuitting; a scene's own singleton destroyed by a scene load is found or created again.
        /// </summary>
        private static bool applicationQuitStarted = false;

        /// <summary>
        /// Shared by every subclass with the same T and P, because static fields are per closed
        /// generic type.
        /// </summary>
        private static T _instance;

        /// <summary>
        /// Public instance
        /// </summary>
        public static T Instance
        {
            get
            {
                // Once the flag is set, Instance returns null, so callers during shutdown must
                // check the result for null.
                if (applicationIsQuitting)
                {
                    DebugController.Log<SingletonLogContext>("Instance '" + typeof(T) +
                        "' already destroyed on application quit." +
                        " Won't create again - returning null.");
                    return null;
                }

                lock (_lock)
                {
                    if (_instance == null)
                    {
                        _instance = (T)FindObjectOfType(typeof(T));

                        // With duplicates the first object found is kept and returned, and the
                        // extra objects are left alone.
                        if ( FindObjectsOfType(typeof(T)).Length > 1 )
                        {
                            DebugController.Log<SingletonLogContext>("Something went really wrong" +
                                " - there should never be more than 1 singleton!" +
                                " Reopenning the scene might fix it.");
                            return _instance;
                        }

                        // Falls back to the prefab named by P when the scene has none; a null path
                        // or a missing prefab is logged, but Instantiate still runs.
                        if (_instance == null)
                        {
                            P p = new P();
                            var prefabPath = p.GetPrefabPath();

                            if (prefabPath == null)
                                DebugController.LogError<SingletonLogContext>("prefabPath is null");

                            var prefab = (GameObject)Resources.Load(prefabPath);
                            if (null == prefab)
                                DebugController.LogError<SingletonLogContext>("Error! Resource not found by path: '" + prefabPath + "'");

                            GameObject instance = (GameObject)Instantiate(prefab);
                            if (null == instance)
                                DebugController.LogError<SingletonLogContext>("Prefab with path: '" + prefabPath + "' does not exist!");

                            _instance = instance.GetComponent<T>();
                            instance.name = "(singleton_p) " + typeof(T).ToString();
                            // Init is optional here, unlike in Singleton, because the prefab may
                            // already be set up.
                            instance.SendMessage("Init", instance, SendMessageOptions.DontRequireReceiver);
                            // Keeps the prefab instance across scene loads, so later lookups find
                            // it through FindObjectOfType.
                            DontDestroyOnLoad(instance);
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

        protected PrefabSingleton() { }

        private void OnApplicationQuit()
        {
            applicationQuitStarted = true;
        }

        /// <summary>
        /// A destroy during quit, including a duplicate's, stops Instance from ever creating or returning an
        /// object again.
        /// </summary>
        private void OnDestroy()
        {
            //give way to work with singleton on 
            //ApplicationQuit event because singleton may not exist
            //at the time of call. When comes event ApplicationQuit then
            //singleton's method can't be called.
            if (applicationQuitStarted)
            {
                applicationIsQuitting = true;
            }
        }
    }
}
