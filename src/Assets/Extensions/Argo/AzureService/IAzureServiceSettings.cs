namespace Assets.Extensions.Argo.AzureService
{
    public interface IAzureServiceSettings
    {
        /// <summary>
        /// Base address of the mobile service, ending with '/'.
        /// </summary>
        string AppUrl { get; }
    }
}
