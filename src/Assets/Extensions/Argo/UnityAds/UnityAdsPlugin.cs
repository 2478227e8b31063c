/*
 * Ads plugin that yields one Unity Ads provider per call of CreateAdsProviders, built from the
 * settings given at construction and the caller's manager.
 */
using System.Collections.Generic;
using Assets.ArgoFramework.Scripts.Core.Ads;
using Assets.Extensions.Argo.UnityAds.AdsProviders;

namespace Assets.Extensions.Argo.UnityAds
{
    public class UnityAdsPlugin : IAdsPlugin
    {
        public const string IDENTIFIER = "UNITY_ADS_ARGO_PLUGIN";

        private readonly IUAAdsSettings adsSettings;

        public UnityAdsPlugin(IUAAdsSettings adsSettings)
        {
            this.adsSettings = adsSettings;
        }

        public string Identifier
        {
            get { return IDENTIFIER; }
        }

        IEnumerable<IAdsProvider> IAdsPlugin.CreateAdsProviders(IAdsManager manager)
        {
            // As an iterator, the provider is built only when the sequence is enumerated, and
            // built again on each enumeration.
            yield return new UAAdsProvider(manager, adsSettings);
        }
    }
}
