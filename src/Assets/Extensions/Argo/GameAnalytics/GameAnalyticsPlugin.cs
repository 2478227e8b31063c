/*
 * Packages GameAnalytics as an analytics plugin: settings given to the constructor are kept and
 * passed to every provider it creates.
 */
using Assets.ArgoFramework.Scripts.Core.Analytics;
using Assets.ArgoFramework.Scripts.Core.Plugins;
using Assets.Extensions.Argo.GameAnalytics.AnalyticsProvider;

#pragma warning disable 612, 618

namespace Assets.Extensions.Argo.GameAnalytics
{
    public class GameAnalyticsPlugin : IAnalyticsPlugin
    {
        private readonly IGAAnalyticsSettings analyticsSettings;

        /// <summary>
        /// Fixed key that the Identifier property returns.
        /// </summary>
        public const string IDENTIFIER = "GAME_ANALYTICS_ARGO_PLUGIN";

        #region IPlugin
        public string Identifier => IDENTIFIER;
        #endregion

        public GameAnalyticsPlugin(IGAAnalyticsSettings analyticsSettings)
        {
            this.analyticsSettings = analyticsSettings;

        }

        /// <summary>
        /// Explicit interface implementation, so it is reachable only through an IAnalyticsPlugin
        /// reference; each call builds a new provider sharing the same settings object.
        /// </summary>
        IAnalyticsProvider IAnalyticsPlugin.CreateAnalyticsProvider()
        {
            return new GAAnalyticsProvider(analyticsSettings);
        }
    }

}
#pragma warning restore 612, 618
