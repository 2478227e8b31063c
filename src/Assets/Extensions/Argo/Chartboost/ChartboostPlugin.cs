/*
 * Plugs Chartboost into the ads framework under a fixed identifier string, producing one
 * CAdsProvider built from the settings given at construction.
 */
using System.Collections.Generic;
using Assets.ArgoFramework.Scripts.Core.Ads;
using Assets.ArgoFramework.Scripts.Core.Plugins;
using Assets.Extensions.Argo.Chartboost.AdsProviders;

namespace Assets.Extensions.Argo.Chartboost
{
    public class ChartboostPlugin : IAdsPlugin
    {
        public const string IDENTIFIER = "CHARTBOOST_ARGO_PLUGIN";
        private readonly ICAdsSettings adsSettings;

        public ChartboostPlugin(ICAdsSettings adsSettings)
        {
            this.adsSettings = adsSettings;
        }

        /// <summary>
        /// An iterator, so each enumeration builds a new provider, and each new provider attaches
        /// its handlers to the static SDK events again.
        /// </summary>
        IEnumerable<IAdsProvider> IAdsPlugin.CreateAdsProviders(IAdsManager manager)
        {
            yield return new CAdsProvider(manager, adsSettings);
        }

        public string Identifier
        {
            get
            {
                return IDENTIFIER;
            }
        }
    }
}
