/*
 * Calls a service API with System.Net's WebRequest and reports the result to a GameObject as an
 * "invokeApiComplete" message. A SyncScenario drives the call. Its first item is given both the
 * request wrapper and a 120-second TimeWaiterScenarioItem. Once that item finishes, an action item
 * reads the response, or the error, and sends a JSON envelope built by hand. Unlike the WWW
 * client, this one sends any HttpMethod, and Data carries the raw response text as a string
 * instead of a parsed object.
 */
using System;
using System.IO;
using System.Net;
using ArgoFramework;
using Assets.ArgoFramework.Scripts.Core.Helpers;
using Assets.ArgoFramework.Scripts.Core.Network;
using Assets.ArgoFramework.Scripts.Core.SyncCodes;
using Assets.ArgoFramework.Scripts.Core.SyncCodes.SyncScenario;
using Assets.ArgoFramework.Scripts.Core.SyncCodes.SyncScenario.Implementations;
using Assets.Extensions.Argo.AzureService.AzureServices.Request;
using Assets.Extensions.Argo.AzureService.AzureServices.Results;
using UnityEngine;

namespace Assets.Extensions.Argo.AzureService.AzureServices.Implimentations
{
    public class WebAsyncAzureServiceClientImpl : IAzureServiceClientImpl
    {
        private readonly GameObject receiver;
        private readonly string address;

        public WebAsyncAzureServiceClientImpl(GameObject receiver, string address)
        {
            this.receiver = receiver;
            this.address = address;
        }
		
        public void InvokeApi(IAzureApiRequest request, string callbackID)
        {
            var uriBuilder = new UriBuilder(address + "api/" + request.ApiName);
			
            if (request.Parameters != null)
            {
                var query = new string[request.Parameters.Count];
                int i = 0;
                foreach (var parameter in request.Parameters)
                {
                    query[i++] = string.Format("{0}={1}", parameter.Key, parameter.Value);
                }
                uriBuilder.Query = string.Join("&", query);
            }
			
            var webRequest = WebRequest.Create(uriBuilder.Uri);
            // The enum member name becomes the verb, so HttpMethod.POST gives "POST".
            webRequest.Method = request.HttpMethod.ToString();
            webRequest.Headers["ZUMO-API-VERSION"] = "2.0.0";
			
            WebAsync requestState = new WebAsync(webRequest);
            // Play starts the scenario and returns; the result arrives later through the message
            // only.
            new SyncScenario(new ISyncScenarioItem[]
            {
                new FirstCompleteConditionWaiter(new ICondition[]
                {
                    new CompleteScenarioItemConditionWaiter(requestState, false),
                    new CompleteScenarioItemConditionWaiter(new TimeWaiterScenarioItem(120f, true), false)
                }),
                new ActionScenarioItem(
                    () =>
                    {
                        String result = string.Empty;
                        string error = string.Empty;
					
                        // Checks run in order: error message, then missing response, then missing
                        // stream; only the last branch fills result. If the action runs before a
                        // response exists, webResponse is null and "Empty response" is reported.
                        if (!string.IsNullOrEmpty(requestState.requestState.errorMessage))
                        {
                            error = requestState.requestState.errorMessage;
                            DebugController.LogError(string.Format("try load {0}, www return: {1}", uriBuilder, error));
                        }
                        else if (requestState.requestState.webResponse == null)
                        {
                            error = "Empty response";
                            DebugController.LogError(string.Format("try load {0}, www return null response", uriBuilder));
                        }
                        else
                        {
                            var stream = requestState.requestState.webResponse.GetResponseStream();
                            if (stream == null)
                            {
                                DebugController.LogError(string.Format("try load {0}, www return empty response", uriBuilder));
                                error = "Empty response";
                            }
                            else
                            {
                                // Disposing the reader also disposes the response stream.
                                using (var streamReader = new StreamReader(stream))
                                {
                                    result = streamReader.ReadToEnd();
                                }
                            }
                        }
                        DebugController.Log(string.Format("loaded {0}, www return: {1}", uriBuilder, result));

                        // The JSON is built by hand. Backslashes and double quotes in every value
                        // are escaped.
                        receiver.SendMessage("invokeApiComplete", string.Format(@"{{""{0}"":""{1}"", ""{2}"":""{3}"", ""{4}"":""{5}""}}",
                            AzureApiResult._CALLBACK_ID_KEY, EscapeJson(callbackID),
                            AzureApiResult._DATA_KEY, EscapeJson(result),
                            AzureApiResult._ERROR_KEY, EscapeJson(error)));
                    }
                )
            }).Play();
        }

        /// <summary>
        /// Backslashes are doubled before quotes are escaped, so the backslash added for a quote is
        /// not doubled again: a"b becomes a\"b, and a\b becomes a\\b. Null stays null, which
        /// string.Format writes as an empty string.
        /// </summary>
        private static string EscapeJson(string value)
        {
            return value == null ? null : value.Replace(@"\", @"\\").Replace(@"""", @"\""");
        }
    }
}
