/*
 * Ads settings for this provider, with no members of their own.
 */
using Assets.ArgoFramework.Scripts.Core.Ads;

namespace Assets.Extensions.Argo.InMobi.AdsProviders
{
    public interface IIMAdsSettings : IAdsSettings
    {
    }
}
