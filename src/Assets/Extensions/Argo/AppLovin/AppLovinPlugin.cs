/*
 * Exposes the AppLovin settings as an ads plugin; each enumeration of CreateAdsProviders builds
 * one new ALAdsProvider from the stored settings and the given manager.
 */
using System.Collections.Generic;

using Assets.ArgoFramework.Scripts.Core.Ads;
using Assets.ArgoFramework.Scripts.Core.Plugins;
using Assets.Extensions.Argo.AppLovin.AdsProviders;

namespace Assets.Extensions.Argo.AppLovin
{
    public class AppLovinPlugin : IAdsPlugin
    {
        public const string IDENTIFIER = "APP_LOVIN_ARGO_PLUGIN";

		readonly IALAdsSettings adsSettings;

		public AppLovinPlugin(IALAdsSettings adsSettings)
		{
			this.adsSettings = adsSettings;
		}

		public string Identifier
		{
            get { return IDENTIFIER; }
		}

        public IEnumerable<IAdsProvider> CreateAdsProviders (IAdsManager manager)
        {
            // The iterator is lazy, so the provider is constructed only when the sequence is
            // enumerated, and a fresh one each time.
            yield return new ALAdsProvider (manager, adsSettings);
        }

		public IALAdsSettings AdsSettings
		{
			get { return adsSettings; }
		}
    }
}
