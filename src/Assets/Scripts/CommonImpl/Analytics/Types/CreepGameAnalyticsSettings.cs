/*
 * Settings object that carries a single enable flag, fixed at construction, for the GameAnalytics
 * provider.
 */
using Assets.ArgoFramework.Scripts.Core.Analytics;
using Assets.Extensions.Argo.GameAnalytics.AnalyticsProvider;
using UnityEngine;

namespace Assets.Scripts.CommonImpl.Analytics.Types
{
    public class CreepGameAnalyticsSettings : IAnalyticsSettings, IGAAnalyticsSettings
    {
        public CreepGameAnalyticsSettings(bool enable)
        {
            this.Enable = enable;
        }

        public bool Enable { get; private set; }
    }

}
