namespace Assets.ArgoFramework.Scripts.Core.Ads
{
    /// <summary>
    /// Settings of one ad network's provider.
    /// </summary>
    public interface IAdsSettings
    {
    }
}
