#region Usings

using Assets.ArgoFramework.Scripts.Core.PlatformConfigurations;
using Assets.ArgoFramework.Scripts.Core.VarServers;
using Assets.Extensions.Argo.ArgoVarServer.VarServerProvider.Caches;

#endregion

namespace Assets.Extensions.Argo.ArgoVarServer.VarServerProvider
{
    public interface IArgoVarServerSettings : IVarServerSettings
    {
        /// <summary>
        /// Null means the PlayerPrefs cache.
        /// </summary>
        IVarCacheSerializer VarCacheSerializer { get; }

        /// <summary>
        /// Switch file of the catalog: enable flag and A/B test vars (see VarServerConfig).
        /// </summary>
        string EnableArgoServerFile { get; }

        /// <summary>
        /// Storage catalog of the platform; the bundle version is appended to it.
        /// </summary>
        string GetArgoAzureCatalogRootFor(PlatformType platformType);
    }
}
