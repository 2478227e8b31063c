// Stand-in for the Unity Ads SDK (UnityEngine.Advertisements): no ad unless a test gives one; a shown ad answers
// through its result callback with the result the test set.
using System;
using SdkStandIns;

namespace UnityEngine.Advertisements
{
    public enum ShowResult { Failed, Finished }

    public class ShowOptions
    {
        public Action<ShowResult> resultCallback;
    }

    public static class Advertisement
    {
        /// <summary>Test hook: whether an ad is ready, and the result a shown ad ends with.</summary>
        public static bool HasAd;
        public static ShowResult Result = ShowResult.Finished;

        public static bool isInitialized { get; private set; }

        public static void Initialize(string gameId, bool testMode) { isInitialized = true; }

        public static bool IsReady(string zoneId) { return isInitialized && HasAd; }

        public static void Show(string zoneId, ShowOptions options)
        {
            var result = IsReady(zoneId) ? Result : ShowResult.Failed;
            Later.Run(() => options?.resultCallback?.Invoke(result));
        }
    }
}
