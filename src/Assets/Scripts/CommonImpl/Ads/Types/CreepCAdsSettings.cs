/*
 * Gives the Chartboost provider its list of ad locations, which holds only the default location.
 */
namespace Assets.Scripts.CommonImpl.Ads.Types
{
	using System.Collections.Generic;
	using ArgoFramework.Scripts.Core.Ads;
	using ChartboostSDK;
	using Extensions.Argo.Chartboost.AdsProviders;
	public class CreepCAdsSettings : IAdsSettings, ICAdsSettings
	{
		readonly List<CBLocation> _locations;

		public CreepCAdsSettings()
		{
			_locations = new List<CBLocation>
			{
				CBLocation.Default
			};
		}

		/// <summary>
		/// Returns the same list each time.
		/// </summary>
		public List<CBLocation> Locations
		{
			get { return _locations; }
		}
	}
}
