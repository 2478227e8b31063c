/*
 * Supplies the AppLovin SDK key and keeps the SDK's verbose logging switched off.
 */
namespace Assets.Scripts.CommonImpl.Ads.Types
{
	using Assets.Extensions.Argo.AppLovin.AdsProviders;
	using ArgoFramework.Scripts.Core.Ads;
	public class CreepALAdsSettings : IAdsSettings, IALAdsSettings
	{
		public string SdkKey
		{
			get { return "YOUR_APPLOVIN_SDK_KEY"; }
		}

		public bool VebroseLoggingEnable
		{
			get { return false; }
		}
	}
}
