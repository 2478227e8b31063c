namespace Assets.ArgoFramework.Scripts.Core.SyncCodes.Requests
{
    /// <summary>
    /// Marker of a provider that RequestManager builds requests from.
    /// </summary>
    public interface IRequestProvider
    {
    }
}
