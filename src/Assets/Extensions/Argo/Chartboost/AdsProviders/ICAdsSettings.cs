/*
 * Adds to the base ad settings the Chartboost locations that CAdsProvider indexes and rotates
 * through.
 */
using Assets.ArgoFramework.Scripts.Core.Ads;
using System.Collections.Generic;
using ChartboostSDK;

namespace Assets.Extensions.Argo.Chartboost.AdsProviders
{
    public interface ICAdsSettings : IAdsSettings
    {
        List<CBLocation> Locations
        {
            get;
        }
    }
}
