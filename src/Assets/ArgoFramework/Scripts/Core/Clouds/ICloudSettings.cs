namespace Assets.ArgoFramework.Scripts.Core.Clouds
{
    /// <summary>
    /// Settings of one cloud storage.
    /// </summary>
    public interface ICloudSettings
    {
    }
}
