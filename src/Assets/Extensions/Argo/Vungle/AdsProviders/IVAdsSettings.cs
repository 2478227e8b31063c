using System;
using Assets.ArgoFramework.Scripts.Core.Ads;

namespace Assets.Extensions.Argo.Vungle.AdsProviders
{
    public interface IVAdsSettings : IAdsSettings
    {
        string AndroidAppId { get; }
        string IOSAppId { get; }
        /// <summary>
        /// Part of a video (0..1) that must be watched for a reward.
        /// </summary>
        float InterstitialCompleteProcent { get; }
        Func<bool> IsSoundEnable { get; }
    }
}
