using System.Collections.Generic;
using Assets.ArgoFramework.Scripts.Core.Ads;
using Assets.Extensions.Argo.InMobi.Extension.InMobi;

namespace Assets.Extensions.Argo.InMobi.AdsProviders
{
    public interface IIMAdsSettings : IAdsSettings
    {
        string AccountID { get; }
        string InterstitialKey { get; }
        Dictionary<string, string> OptionalParams { get; }
        long InterstitialPlacementId { get; }
        InMobiLogLevel LogLevel { get; }
    }
}
