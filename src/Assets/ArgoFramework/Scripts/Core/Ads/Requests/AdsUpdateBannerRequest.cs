/*
 * Abstract update-banner request with no logic of its own. It passes the provider to the
 * AdsRequest constructor and carries the IAdsUpdateBannerRequest marker.
 */
using Assets.ArgoFramework.Scripts.Core.Singletons;
using ArgoFramework;

namespace Assets.ArgoFramework.Scripts.Core.Ads.Requests
{
    public abstract class AdsUpdateBannerRequest<TProvider, TSettings> : AdsRequest<TProvider, TSettings>, IAdsUpdateBannerRequest
        where TProvider : AdsProvider<TSettings>
        where TSettings : IAdsSettings
    {
        protected AdsUpdateBannerRequest([NotNull] TProvider provider) : base(provider)
        { }
    }
}
