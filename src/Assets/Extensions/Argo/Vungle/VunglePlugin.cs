/*
 * Plugs into the ads framework: the settings passed to the constructor are kept and handed, with
 * the caller's manager, to a single VAdsProvider created on request.
 */
using System;
using System.Collections.Generic;
using Assets.ArgoFramework.Scripts.Core.Ads;
using Assets.Extensions.Argo.Vungle.AdsProviders;

namespace Assets.Extensions.Argo.Vungle
{
    public class VunglePlugin : IAdsPlugin
    {
        public const string IDENTIFIER = "VUNGLE_ARGO_PLUGIN";
        private readonly IVAdsSettings adsSettings;

        public VunglePlugin(IVAdsSettings adsSettings)
        {
            this.adsSettings = adsSettings;
        }

        /// <summary>
        /// Callable only through IAdsPlugin. Being an iterator, it builds the provider only when
        /// enumerated, and a new one on each enumeration.
        /// </summary>
        IEnumerable<IAdsProvider> IAdsPlugin.CreateAdsProviders(IAdsManager manager)
        {
            yield return new VAdsProvider(manager, adsSettings);
        }

        public String Identifier
        {
            get { return IDENTIFIER; }
        }
    }
}
