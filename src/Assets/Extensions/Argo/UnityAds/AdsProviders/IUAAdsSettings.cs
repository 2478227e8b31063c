/*
 * Unity Ads settings: the app id, the rewarded-video zone and test mode.
 */
using Assets.ArgoFramework.Scripts.Core.Ads;

namespace Assets.Extensions.Argo.UnityAds.AdsProviders
{
    public interface IUAAdsSettings : IAdsSettings
    {
        string AppID { get; }
        string ZoneID { get; }
        bool TestMode { get; }
    }
}
