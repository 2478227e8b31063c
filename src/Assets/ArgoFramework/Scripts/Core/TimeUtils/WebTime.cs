/*
 * Gives a clock estimate that can be corrected from a time server. Before any sync, Now is the UTC
 * time captured at class initialization plus Unity's realtime since startup; after a sync, it is
 * the server time plus the realtime elapsed since that sync. UpdateDate starts a coroutine on
 * SyncCode's instance that requests the server's "utc/now" and retries after a delay on network
 * errors. On a successful parse it stores the result and raises OnTimeUpdated with UtcNow.
 */
using ArgoFramework;
using Assets.ArgoFramework.Scripts.Core.Helpers;
using Assets.ArgoFramework.Scripts.Core.Singletons;
using Assets.ArgoFramework.Scripts.Core.SyncCodes;
using System;
using System.Collections;
using System.Globalization;
using UnityEngine;

namespace Assets.ArgoFramework.Scripts.Core.TimeUtils
{
    public class WebTime : ILogContext
    {
        /// <summary>
        /// The environment variable that, when set, gives the time server's base address (ending in '/').
        /// </summary>
        public const string SERVER_URL_VARIABLE = "TIME_SERVER_URL";
        static readonly DateTime localTimeAtStart = DateTime.UtcNow;
        static DateTime? lastServerTime;
        static float lastServerUpdateTime;

        public static event Action<DateTime> OnTimeUpdated;
        public static Coroutine updateCoroutine;

        public static DateTime UtcNow { get { return Now.ToUniversalTime(); } }
        public static DateTime Now
        {
            get
            {
                if (lastServerTime.HasValue)
                    return lastServerTime.Value + TimeSpan.FromSeconds(Time.realtimeSinceStartup - lastServerUpdateTime);

                return localTimeAtStart + TimeSpan.FromSeconds(Time.realtimeSinceStartup);
            }
        }

        public static void UpdateDate(float retryAfterSeconds = 60)
        {
            // While a request is running, further calls do nothing; the coroutine clears this
            // field when it ends.
            if (updateCoroutine != null)
                return;

            // Zero or negative retry delays fall back to 60 seconds.
            if (retryAfterSeconds <= 0)
                retryAfterSeconds = 60;

            updateCoroutine = SyncCode.Instance.StartCoroutine(updateTimeCoroutine(retryAfterSeconds));
        }

        static IEnumerator updateTimeCoroutine(float retryAfterSeconds = 60)
        {
            // The loop is skipped once a server time is stored, so after the first success later
            // updates send no further request.
            while (!lastServerTime.HasValue)
            {
                WWW www = WWWHelper.CreateWWW((Environment.GetEnvironmentVariable(SERVER_URL_VARIABLE) ?? "http://www.timeapi.org/") + "utc/now");
                yield return www;
                if (www.error == null)
                {
                    DateTime serverTime;
                    if (!DateTime.TryParse(www.text, CultureInfo.InvariantCulture, DateTimeStyles.AssumeUniversal, out serverTime))
                    {
                        DebugController.LogError<WebTime>("Can't parse server response");
                        // A response that cannot be parsed ends the attempt without retrying, and
                        // Now keeps using the local estimate.
                        break;
                    }

                    lastServerTime = serverTime;
                    // Saving the realtime of the sync lets Now add only the seconds elapsed since
                    // the server answered.
                    lastServerUpdateTime = Time.realtimeSinceStartup;

                    DebugController.Log<WebTime>("Time on the server is now: " + lastServerTime.Value.ToUniversalTime().ToLongTimeString());
                    if (OnTimeUpdated != null)
                        OnTimeUpdated(UtcNow);
                    break;
                }
                else
                {
                    DebugController.LogError<WebTime>("Can't connect to server");
                    // Network errors wait retryAfterSeconds and then request again, until a
                    // response arrives.
                    yield return new WaitForSeconds(retryAfterSeconds);
                }
            }

            updateCoroutine = null;
        }
    }
}
