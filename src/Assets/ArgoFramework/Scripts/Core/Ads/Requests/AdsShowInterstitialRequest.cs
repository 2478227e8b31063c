/*
 * Decides the outcome of an interstitial show inside its constructor. When ads are disabled it
 * completes with false. When the provider reports the interstitial as Loaded, it completes with
 * the result of ShowInterstitialInternal. Undefined, Destroyed and Opened all complete with false.
 */
using System.ComponentModel;
using Assets.ArgoFramework.Scripts.Core.Helpers;
using Assets.ArgoFramework.Scripts.Core.Singletons;
using ArgoFramework;

namespace Assets.ArgoFramework.Scripts.Core.Ads.Requests
{
    public sealed class AdsShowInterstitialRequest<TProvider, TSettings> : AdsRequest<TProvider, TSettings>, IAdsShowInterstitialRequest
        where TProvider : AdsProvider<TSettings>
        where TSettings : IAdsSettings
    {
        public AdsShowInterstitialRequest([NotNull] TProvider provider) : base(provider)
        {
            if(!Provider.Manager.IsAdsEnable)
            {
                Complete(false);
                return;
            }

            switch(provider.InterstitialAdsProcessingType)
            {
                case AdsProcessingType.Loaded:
                    Complete(Provider.ShowInterstitialInternal());
                    break;
                case AdsProcessingType.Undefined:
                case AdsProcessingType.Destroyed:
                case AdsProcessingType.Opened:
                    Complete(false);
                    break;
                // Any value outside the four named states lands here. No Complete call is made on
                // this path.
                default:
                    ExceptionHelper.MaybeThrow(GetType(),
                        new InvalidEnumArgumentException(
                            "provider.InterstitialAdsProcessingType",
                            (int)provider.InterstitialAdsProcessingType,
                            typeof(AdsProcessingType)));
                    break;
            }
        }
    }
}
