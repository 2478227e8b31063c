/*
 * Implements the client interface with empty bodies: the constructor ignores its receiver and
 * address, and InvokeApi returns without sending anything or running any callback.
 */
using Assets.Extensions.Argo.AzureService.AzureServices.Request;
using Assets.ArgoFramework.Scripts.Core;
#region Usings
using UnityEngine;



#endregion

namespace Assets.Extensions.Argo.AzureService.AzureServices.Implimentations
{
    public class IOSAzureServiceClientImpl : IAzureServiceClientImpl
    {
        public IOSAzureServiceClientImpl(GameObject receiver, string address)
        {
        }

        public void InvokeApi(IAzureApiRequest request, string callbackID)
        {
        }
    }
}
