using Assets.ArgoFramework.Scripts.Core.Ads;
using System.Collections.Generic;

namespace Assets.Extensions.Argo.Chartboost.AdsProviders
{
    public interface ICAdsSettings : IAdsProviderSettings
    {
        /// <summary>
        /// These are the ad locations used in rotation. An empty list disables ads.
        /// </summary>
        IList<string> Locations
        {
            get;
            set;
        }
    }
}
