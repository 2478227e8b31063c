namespace Assets.ArgoFramework.Scripts.Core.Players.Cloud
{
    /// <summary>
    /// A player whose progress is saved as binary (to the device or the cloud).
    /// </summary>
    public interface ICloudPlayer : IPlayer, ISerializable
    {
    }
}
