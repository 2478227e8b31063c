namespace Assets.ArgoFramework.Scripts.Core.SyncCodes.Requests
{
    /// <summary>
    /// Marker of the context a RequestManager picks its provider by.
    /// </summary>
    public interface IRequestContext
    {
    }
}
