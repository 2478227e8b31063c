/*
 * Contract for a single ad network. Its Show and Hide methods, and SetUpdatingBanner, each return
 * a request object for an ad format. It has four parameterless OnSet... hooks for enable-state
 * notifications. Three AdsProcessingType properties expose the current state of its interstitial,
 * rewarded video and banner units, and AdsProviderType names the network it stands for.
 */
using Assets.ArgoFramework.Scripts.Core.Ads.Requests;
using Assets.ArgoFramework.Scripts.Core.SyncCodes;
using Assets.ArgoFramework.Scripts.Core.SyncCodes.Requests;

namespace Assets.ArgoFramework.Scripts.Core.Ads
{

    public interface IAdsProvider : global::ArgoFramework.ILogContext, IRequestProvider
    {

        IAdsShowInterstitialRequest ShowInterstitial();

        IAdsShowRewardedVideoRequest ShowRewardedVideo();

        IAdsShowBannerRequest ShowBanner();

        IAdsHideBannerRequest HideBanner();

        IAdsUpdateBannerRequest SetUpdatingBanner();

        void OnSetEnabled();

        void OnSetInterstitialEnable();

        void OnSetRewardedVideoEnable();

        void OnSetBannerEnable();

        AdsProviderType AdsProviderType { get; }

        AdsProcessingType InterstitialAdsProcessingType { get; }

        AdsProcessingType RewardedVideoAdsProcessingType { get; }

        AdsProcessingType BannerAdsProcessingType { get; }       

    }

}//Assets.ArgoFramework.Scripts.Core.Ads
