/*
 * Lifecycle states of an ad unit. Undefined is zero, so it is the default value.
 */
namespace Assets.ArgoFramework.Scripts.Core.Ads
{

    public enum AdsProcessingType
    {
        Undefined,
        Destroyed,
        Loading,
        Loaded,
        Opened
    }

}//Assets.ArgoFramework.Scripts.Core.Ads
