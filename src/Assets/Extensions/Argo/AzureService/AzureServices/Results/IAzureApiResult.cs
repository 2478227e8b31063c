namespace Assets.Extensions.Argo.AzureService.AzureServices.Results
{
    public interface IAzureApiResult
    {
        /// <summary>
        /// Null or empty on success.
        /// </summary>
        string Error { get; }
        object Data { get; }
        string RawResult { get; }
    }

    public interface IInternalAzureApiResult : IAzureApiResult
    {
        string CallbackId { get; }
    }
}
