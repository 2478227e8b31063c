/*
 * Identifies ad networks. Undefined is zero, so an unset field or default value reads as
 * Undefined.
 */
namespace Assets.ArgoFramework.Scripts.Core.Ads
{

    public enum AdsProviderType
    {
        Undefined,
        Argo,
        GoogleAds,
        Chartboost,
        Vungle,
        FyberImage,
        FyberVideo,
        AppLovin,
        UnityAds,
        InMobi,
        MNectar
    }

}//Assets.ArgoFramework.Scripts.Core.Ads
