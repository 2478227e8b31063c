namespace Assets.ArgoFramework.Scripts.Core.ServerAssets.Updaters
{
    /// <summary>
    /// Marks the constants container listing the storage catalogs of server assets.
    /// </summary>
    public interface IAzureAssetsCatalogs
    {
    }
}
