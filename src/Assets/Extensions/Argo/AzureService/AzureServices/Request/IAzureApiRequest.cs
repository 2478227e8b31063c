using System.Collections.Generic;

namespace Assets.Extensions.Argo.AzureService.AzureServices.Request
{
    /// <summary>
    /// A call of api/ApiName with Parameters in the query.
    /// </summary>
    public interface IAzureApiRequest
    {
        string ApiName { get; }
        HttpMethod HttpMethod { get; }
        Dictionary<string, string> Parameters { get; }
    }
}
