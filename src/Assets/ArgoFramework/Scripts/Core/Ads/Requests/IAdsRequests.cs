/*
 * Marker interfaces with no members; ShowAds picks the ad format from which of the three show
 * interfaces a request type implements.
 */
using Assets.ArgoFramework.Scripts.Core.SyncCodes.Requests;

namespace Assets.ArgoFramework.Scripts.Core.Ads.Requests
{
    public interface IAdsShowInterstitialRequest : IRequest
    {
    }

    public interface IAdsShowRewardedVideoRequest : IRequest
    {
    }

    public interface IAdsShowBannerRequest : IRequest
    {
    }

    public interface IAdsHideBannerRequest : IRequest
    {
    }

    public interface IAdsUpdateBannerRequest : IRequest
    {
    }
}
