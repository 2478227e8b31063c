/*
 * Ads settings that add an SDK key and a verbose-logging switch.
 */
using Assets.ArgoFramework.Scripts.Core.Ads;

namespace Assets.Extensions.Argo.AppLovin.AdsProviders
{
	public interface IALAdsSettings : IAdsSettings
	{
		string SdkKey { get; }
		bool VebroseLoggingEnable { get; }
	}
}
