/*
 * Abstract show-banner request with no logic of its own. It passes the provider to the AdsRequest
 * constructor and carries the IAdsShowBannerRequest marker.
 */
using Assets.ArgoFramework.Scripts.Core.Singletons;
using ArgoFramework;

namespace Assets.ArgoFramework.Scripts.Core.Ads.Requests
{
    public abstract class AdsShowBannerRequest<TProvider, TSettings> : AdsRequest<TProvider, TSettings>, IAdsShowBannerRequest
        where TProvider : AdsProvider<TSettings>
        where TSettings : IAdsSettings
    {
        protected AdsShowBannerRequest([NotNull] TProvider provider) : base(provider)
        { }
    }
}
