/*
 * Marker type for API results; the internal variant also carries a callback id.
 */
namespace Assets.Extensions.Argo.AzureService.AzureServices.Results
{
    public interface IAzureApiResult
    {
    }

    public interface IInternalAzureApiResult : IAzureApiResult
    {
        string CallbackId { get; }
    }
}
