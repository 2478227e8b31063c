/*
 * Builds the catalog name used in request parameters and file URLs: the platform's catalog root, a
 * hyphen, then the bundle version with dots turned into hyphens. For example, root "vars" and
 * version 1.2.3 give "vars-1-2-3"; GetArgoAzureCatalog applies this to the current platform type.
 */
#region Usings

using Assets.ArgoFramework.Scripts.Core.PlatformConfigurations;
using Assets.ArgoFramework.Scripts.Core.Singletons;

#endregion

namespace Assets.Extensions.Argo.ArgoVarServer.VarServerProvider
{
    public static class ArgoVarServerSettingsExt
    {
        public static string GetArgoAzureCatalogFor(this IArgoVarServerSettings settings, PlatformType platformType)
        {
            return string.Format("{0}-{1}", settings.GetArgoAzureCatalogRootFor(platformType),
                PlatformSettings.Instance.BundleVersion.Replace('.', '-'));
        }

        public static string GetArgoAzureCatalog(this IArgoVarServerSettings settings)
        {
            return settings.GetArgoAzureCatalogFor(PlatformSettings.Instance.PlatformType);
        }
    }
}
