/*
 * Hooks the app's pause event through a Java class handle and calls a native static method when
 * the app pauses in the same frame that Escape goes down. All state is static and is set up in the
 * static constructor.
 */
using ArgoFramework;
using Assets.ArgoFramework.Scripts.Core.Singletons;
using UnityEngine;

namespace Assets.Extensions.Argo.AndroidNative.AndroidCommon.Extension
{
    public static class AndroidButtonProvider
    {
        #region Public Methods

        private const string BUTTON_PROVIDER_CLASS = "com.dravonex.AndroidButtonProvider";

        private static readonly AndroidJavaClass javaClass;

        /// <summary>
        /// The static constructor runs once, before the first use of any static member. It creates
        /// the Java handle and subscribes to the framework's pause event.
        /// </summary>
        static AndroidButtonProvider()
        {
            javaClass = new AndroidJavaClass(BUTTON_PROVIDER_CLASS);
            Singleton<ArgoApp>.Instance.ApplicationPause += onApplicationPause;
        }

        private static void onApplicationPause(bool pause)
        {
            DebugController.Log("AndroidButtonProvider.onApplicationPause: " + pause);
            // Input.GetKeyDown is true only during the frame the key went down, so a pause in any
            // later frame does nothing here.
            if (pause && Input.GetKeyDown(KeyCode.Escape))
            {
                DebugController.Log("AndroidButtonProvider Call hideAppication: ");
                javaClass.CallStatic("hideApplication");
            }
        }

        /// <summary>
        /// The body is empty; calling it only makes the static constructor run, which sets up the
        /// pause subscription.
        /// </summary>
        public static void Load()
        {}

        #endregion
    }
}
