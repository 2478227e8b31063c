/*
 * Decides the outcome of a rewarded video show inside its constructor. When rewarded video is
 * disabled it completes with false. A Loaded video completes with the result of
 * ShowRewardedVideoInternal. Undefined, Destroyed and Opened complete with false.
 */
using System.ComponentModel;
using Assets.ArgoFramework.Scripts.Core.Helpers;
using Assets.ArgoFramework.Scripts.Core.Singletons;
using ArgoFramework;

namespace Assets.ArgoFramework.Scripts.Core.Ads.Requests
{
    public sealed class AdsShowRewardedVideoRequest<TProvider, TSettings> :
        AdsRequest<TProvider, TSettings>,
        IAdsShowRewardedVideoRequest
        where TProvider : AdsProvider<TSettings>
        where TSettings : IAdsSettings
    {
        public AdsShowRewardedVideoRequest([NotNull] TProvider provider) : base(provider)
        {
            if(!Provider.Manager.IsRewardedVideoEnabled)
            {
                Complete(false);
                return;
            }

            switch(provider.RewardedVideoAdsProcessingType)
            {
                case AdsProcessingType.Loaded:
                    Complete(Provider.ShowRewardedVideoInternal());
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
                            "provider.RewardedVideoAdsProcessingType",
                            (int)provider.RewardedVideoAdsProcessingType,
                            typeof(AdsProcessingType)));
                    break;
            }
        }
    }
}
