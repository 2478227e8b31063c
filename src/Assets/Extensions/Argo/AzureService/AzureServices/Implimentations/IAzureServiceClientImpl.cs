using Assets.Extensions.Argo.AzureService.AzureServices.Request;

namespace Assets.Extensions.Argo.AzureService.AzureServices.Implimentations
{
    /// <summary>
    /// Sends the request; the reply comes back as invokeApiComplete with callbackId.
    /// </summary>
    public interface IAzureServiceClientImpl
    {
        void InvokeApi(IAzureApiRequest request, string callbackId);
    }
}
