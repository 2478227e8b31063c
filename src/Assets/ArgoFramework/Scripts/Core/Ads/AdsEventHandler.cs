/*
 * Delegate types for ad events that carry the provider type, and for the second delegate a bool
 * result as well.
 */
namespace Assets.ArgoFramework.Scripts.Core.Ads
{

    public delegate void AdsEventHanler(AdsProviderType adsProviderType);
	public delegate void AdsWithResultEventHanler(AdsProviderType adsProviderType, bool result);   

}//Assets.ArgoFramework.Scripts.Core.Ads
