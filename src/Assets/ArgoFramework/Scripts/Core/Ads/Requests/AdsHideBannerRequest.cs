/*
 * Abstract hide-banner request with no logic of its own. It passes the provider to the AdsRequest
 * constructor and carries the IAdsHideBannerRequest marker.
 */
using Assets.ArgoFramework.Scripts.Core.Singletons;
using ArgoFramework;

namespace Assets.ArgoFramework.Scripts.Core.Ads.Requests
{
    public abstract class AdsHideBannerRequest<TProvider, TSettings> : AdsRequest<TProvider, TSettings>, IAdsHideBannerRequest
        where TProvider : AdsProvider<TSettings>
        where TSettings : IAdsSettings
    {
        protected AdsHideBannerRequest([NotNull] TProvider provider) : base(provider)
        { }
    }
}
