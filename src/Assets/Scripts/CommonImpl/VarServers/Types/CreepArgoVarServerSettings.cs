/*
 * Settings for the Argo var server: the vars it serves, the file name it reports as
 * EnableArgoServerFile, no cache serializer, and the storage catalog root for each platform.
 */
using System.Collections.Generic;
using Assets.ArgoFramework.Scripts.Core.PlatformConfigurations;
using Assets.ArgoFramework.Scripts.Core.Singletons;
using Assets.ArgoFramework.Scripts.Core.VarServers.Vars;
using Assets.Extensions.Argo.ArgoVarServer.VarServerProvider;
using Assets.Extensions.Argo.ArgoVarServer.VarServerProvider.Caches;
using Assets.Scripts.CommonImpl.Ads;
using Assets.Scripts.Scenes.Gifts;
using Assets.Scripts.Scenes.Levels;

namespace Assets.Scripts.CommonImpl.VarServers.Types
{
    /// <summary>
    /// The game's remote vars, read from the storage catalog "defendtheplanet-&lt;store&gt;-&lt;version&gt;".
    /// </summary>
    public class CreepArgoVarServerSettings : IArgoVarServerSettings
    {
        public IEnumerable<IVar> Vars
        {
            get
            {
                // Yielded lazily, so each enumeration reads the current Var of each singleton at
                // that moment, in this order.
                yield return SettingsSingleton<LevelSettings, LevelSettings.Path>.Instance.Var;
                yield return SettingsSingleton<GiftSettings, GiftSettings.Path>.Instance.Var;
                yield return SettingsSingleton<AngleSettings, AngleSettings.PrefabPath>.Instance.Var;
                yield return AdsSelectionStrategy.Var;
                yield return ShowingAdsStragy.InterstitialVar;
                yield return ShowingAdsStragy.BannerVar;
                yield return ShowingRateStrategy.Var;
            }
        }

        public IVarCacheSerializer VarCacheSerializer
        {
            // No cache serializer is supplied, so the provider receives null here.
            get { return null; }
        }

        public string EnableArgoServerFile
        {
            get { return "ArgoServerEnable.txt"; }
        }

        /// <summary>
        /// Returns only the catalog root; the IOS, GooglePlay and Amazon platforms each have their
        /// own.
        /// </summary>
        public string GetArgoAzureCatalogRootFor(PlatformType platformType)
        {
            switch (platformType)
            {
                case PlatformType.IOS:
                    return "defendtheplanet-ios";
                case PlatformType.GooglePlay:
                    return "defendtheplanet-android";
                case PlatformType.Amazon:
                    return "defendtheplanet-amazon";
                // Every other platform, including any value added later to PlatformType, falls
                // back to the Windows catalog.
                default:
                    return "defendtheplanet-windows";
            }
        }
    }
}
