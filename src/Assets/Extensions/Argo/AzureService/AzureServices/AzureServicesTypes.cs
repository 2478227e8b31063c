/*
 * HTTP verbs for Azure API requests, and the typed callback that receives a result.
 */
using Assets.Extensions.Argo.AzureService.AzureServices.Results;

namespace Assets.Extensions.Argo.AzureService.AzureServices
{
    public enum HttpMethod
    {
        GET,
        POST
    }

    public delegate void AzureApiCallback<T>(T result) where T : IAzureApiResult;
}
