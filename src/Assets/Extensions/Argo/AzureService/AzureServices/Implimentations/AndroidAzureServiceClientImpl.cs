/*
 * Forwards API calls to a Java proxy class through Unity's AndroidJavaClass. The constructor calls
 * the proxy's static init with the service address and the receiver GameObject's name. Each
 * InvokeApi passes the API name, the HTTP method name, the parameters serialized to JSON by
 * MiniJSON, and the callback ID.
 */
using Assets.ArgoFramework.Scripts.Core;
using UnityEngine;
#region Usings




#endregion

namespace Assets.Extensions.Argo.AzureService.AzureServices.Implimentations
{
    internal class AndroidAzureServiceClientImpl : IAzureServiceClientImpl
    {
        private readonly AndroidJavaClass javaClass;

        public AndroidAzureServiceClientImpl(GameObject receiver, string address)
        {
            javaClass = new AndroidJavaClass("com.argo.azure.AzureMobileServiceProxy");
            javaClass.CallStatic("init", address, receiver.name);
        }

        public void InvokeApi(Request.IAzureApiRequest request, string callbackID)
        {
            javaClass.CallStatic("invokeApi", request.ApiName, request.HttpMethod.ToString(), MiniJSON.Serialize(request.Parameters), callbackID);
        }
    }
}
