/*
 * Holds one API call for the client implementations: the name appended after "api/", the HTTP
 * method, and query parameters. A null Parameters means no query string. ToString serializes the
 * parameters for logs.
 */
using System.Collections.Generic;
using Assets.ArgoFramework.Scripts.Core;

namespace Assets.Extensions.Argo.AzureService.AzureServices.Request
{
    public class AzureApiRequest : IAzureApiRequest
    {
        public AzureApiRequest()
        {
        }
		
        public string ApiName
        {
            get;
            set;
        }

        public HttpMethod HttpMethod
        {
            get;
            set;
        }

        public Dictionary<string, string> Parameters
        {
            get;
            set;
        }

        public override string ToString()
        {
            return string.Format("[AzureApiRequest: ApiName={0}, HttpMethod={1}, Parameters={2}]", ApiName, HttpMethod, MiniJSON.Serialize(Parameters));
        }
    }
}
