/*
 * Ads settings for this provider, with no members of their own.
 */
using Assets.ArgoFramework.Scripts.Core.Ads;

namespace Assets.Extensions.Argo.MNectar.AdsProviders
{
    public interface IMNectarAdsSettings : IAdsSettings
    {
    }
}
