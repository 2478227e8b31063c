/*
 * Coordinates the analytics modules. On launch it sends the app-launch funnel event with whether
 * the teaching storyline has ended, and it subscribes to application pause so that pausing closes
 * a user-activity session and resuming starts one. When all vars are loaded, the notification is
 * passed to each listed module.
 */
using Assets.ArgoFramework.Scripts.Core.Singletons;
using Assets.Scripts.CommonImpl.Analytics.AnalyticsModules;
using Assets.Scripts.CommonImpl.Storyline;
using System.Collections.Generic;
using UnityEngine;

namespace Assets.Scripts.CommonImpl.Analytics
{
    public class AnalyticsModulesManager
    {
        /// <summary>
        /// Only the modules in this list get OnAllVarsLoaded, in the order given here.
        /// </summary>
        private static List<IAnalyticsModule> analyticsModules = new List<IAnalyticsModule>()
        {
            AnalyticsModule<EngagementFunnelAnalyticsModule, EngagementFunnelAnalyticsEvent>.Instance,
            AnalyticsModule<GameComplexityAnalitycsModule, GameComplexityAnalitycsGameEvents>.Instance,
            AnalyticsModule<UserActivityAnalyticsModule, UserActivityAnalyticsGameEvent>.Instance
        };

        public static void OnApplaunch()
        {
            var isTeachingEnded = Singleton<TeachingStorylineManager>.Instance.IsEnded();
            AnalyticsModule<EngagementFunnelAnalyticsModule, EngagementFunnelAnalyticsEvent>.
                Instance.ProcessEvent(EngagementFunnelAnalyticsEvent.OnAppLunch, isTeachingEnded);

            // A C# event subscription; calling OnApplaunch more than once adds the handler again,
            // and every pause or resume would then be reported once per subscription.
            Singleton<ArgoApp>.Instance.ApplicationPause += onApplicationPause;
        }


        public static void OnAllVarsLoaded()
        {
            foreach (var module in analyticsModules)
                module.OnAllVarsLoaded();
        }


        private static void onApplicationPause(bool pause)
        {
            // true means the app is being paused, which closes the session; false means it is
            // resuming, which starts one.
            if (pause)
            {
                AnalyticsModule<UserActivityAnalyticsModule, UserActivityAnalyticsGameEvent>.
                    Instance.ProcessEvent(UserActivityAnalyticsGameEvent.OnCloseSession);
            }
            else
            {
                AnalyticsModule<UserActivityAnalyticsModule, UserActivityAnalyticsGameEvent>.
                    Instance.ProcessEvent(UserActivityAnalyticsGameEvent.OnStartSession);
            }
        }
    }
}
