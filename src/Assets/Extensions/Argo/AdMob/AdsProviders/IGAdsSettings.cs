/*
 * Settings that GAdsProvider reads: the ad unit id for each format, the banner's size and
 * position, the AdRequest sent with every load, and the interval between banner reloads.
 */
namespace Assets.Extensions.Argo.AdMob.AdsProviders
{
    using Assets.ArgoFramework.Scripts.Core.Ads;
    using GoogleMobileAds.Api;

    public interface IGAdsSettings : IAdsSettings
    {
        string BannerAdUnitId { get; }
        string InterstitialAdUnitId { get; }
        string RewardVideoAdUnitId { get; }
        AdSize AdSize { get; }
        AdPosition AdPosition { get; }
        AdRequest AdRequest { get; }
        /// <summary>
        /// Seconds between banner reloads once updating is set.
        /// </summary>
        float UpdatingBannerTime { get; }
    }
}
