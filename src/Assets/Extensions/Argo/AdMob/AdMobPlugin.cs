/*
 * Registers an ads plugin under a fixed identifier. When the ads manager asks for providers, it
 * yields one GAdsProvider built from that manager and the settings given to the constructor.
 */
namespace Assets.Extensions.Argo.AdMob
{
    using Assets.ArgoFramework.Scripts.Core.Ads;
    using Assets.ArgoFramework.Scripts.Core.Plugins;
    using Assets.Extensions.Argo.AdMob.AdsProviders;

    using System.Collections.Generic;

    public class AdMobPlugin : IAdsPlugin, IPlugin
    {
        public const string IDENTIFIER = "AD_MOB_ARGO_PLUGIN";

        private readonly IGAdsSettings adsSettings;

        public AdMobPlugin(IGAdsSettings adsSettings)
        {
            this.adsSettings = adsSettings;
        }

        /// <summary>
        /// This is an iterator, so the provider is only created when the sequence is enumerated,
        /// and a new one is created on each enumeration.
        /// </summary>
        IEnumerable<IAdsProvider> IAdsPlugin.CreateAdsProviders(IAdsManager manager)
        {
            yield return new GAdsProvider(manager, this.adsSettings);
        }

        public string Identifier
        {
            get { return IDENTIFIER; }
        }
    }
}
