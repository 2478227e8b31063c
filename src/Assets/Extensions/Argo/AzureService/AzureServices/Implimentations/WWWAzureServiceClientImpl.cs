/*
 * Sends a request to a service API through Unity's WWW class in a coroutine, then reports the
 * outcome to a GameObject by message. InvokeApi accepts only GET and POST and starts the send
 * coroutine on the SyncCode singleton. The coroutine builds the URL and query and waits for the
 * download. It then wraps the callback ID, the parsed response and any error text in a JSON
 * envelope with AzureApiResult's keys and sends that envelope as "invokeApiComplete" to the
 * receiver.
 */
using System;
using System.Collections;
using Assets.ArgoFramework.Scripts.Core;
using Assets.Extensions.Argo.AzureService.AzureServices.Request;
using Assets.Extensions.Argo.AzureService.AzureServices.Results;
using ArgoFramework;
using UnityEngine;
using System.Collections.Generic;
using Assets.ArgoFramework.Scripts.Core.Helpers;
using Assets.ArgoFramework.Scripts.Core.Singletons;
using Assets.ArgoFramework.Scripts.Core.SyncCodes;

namespace Assets.Extensions.Argo.AzureService.AzureServices.Implimentations
{
    public class WWWAzureServiceClientImpl : ILogContext, IAzureServiceClientImpl
    {
        /// <summary>
        /// Gets the "invokeApiComplete" message, so it needs a method of that name taking one
        /// string.
        /// </summary>
        private readonly GameObject receiver;
        /// <summary>
        /// Base address; "api/" is appended directly, so without a trailing slash "api" joins the
        /// address's last path segment.
        /// </summary>
        private readonly string address;
		
        public WWWAzureServiceClientImpl(GameObject receiver, string address)
        {
            this.receiver = receiver;
            this.address = address;
        }
		
        public void InvokeApi(IAzureApiRequest request, string callbackID)
        {
            // The return runs only when MaybeThrow does not throw, so a rejected method never
            // starts a request.
            if (request.HttpMethod != HttpMethod.GET && request.HttpMethod != HttpMethod.POST)
            {
                ExceptionHelper.MaybeThrow<WWWAzureServiceClientImpl>(new ArgumentException("can send only GET OR POST"));
                return;
            }
            // The coroutine runs on the SyncCode singleton, so its lifetime follows that object
            // and not the receiver.
            Singleton<SyncCode>.Instance.StartCoroutine(send(request, callbackID));
        }
		
        private IEnumerator send(IAzureApiRequest request, string callbackID)
        {
            var uriBuilder = new UriBuilder(address + "api/" + request.ApiName);
			
            if (request.Parameters != null)
            {
                // Each pair becomes "key=value", joined by "&": {a:"1", b:"2"} gives "a=1&b=2",
                // with values inserted as given.
                var query = new string[request.Parameters.Count];
                int i = 0;
                foreach (var parameter in request.Parameters)
                {
                    query[i++] = string.Format("{0}={1}", parameter.Key, parameter.Value);
                }
                uriBuilder.Query = string.Join("&", query);
            }
			
            var headers = new Dictionary<string, string> ();
            headers["ZUMO-API-VERSION"] = "2.0.0";
			
            WWW www;
            if(request.HttpMethod == HttpMethod.GET)
            {
                www = WWWHelper.CreateWWW(uriBuilder.Uri.ToString (), null, headers);
            }
            else
            {
                // A non-null body makes WWW send a POST; the body holds one placeholder field, and
                // every request parameter travels in the query string.
                WWWForm form = new WWWForm();
                form.AddField("fake", "xy");
                www = WWWHelper.CreateWWW(uriBuilder.Uri.ToString (), form.data, headers);
            }
			
            // Resumes only after the download finishes, whether it succeeded or failed.
            yield return www;

            // Exactly one of these is filled below; the other stays empty.
            string responseStr = string.Empty;
            string error = string.Empty;
            if (!string.IsNullOrEmpty(www.error))
            {
                error = www.error;
                DebugController.LogError(string.Format("try load {0}, www return: {1}", www.url, error));
            }
            else
            {
                responseStr = www.text;
            }
            DebugController.Log(string.Format("loaded {0}, www return: {1}", www.url, responseStr));

            // Data holds the parsed object and not the raw text; on error the empty responseStr is
            // parsed.
            var response = MiniJSON.Deserialize(responseStr);
			
            var apiResponseDic = new Dictionary<string, object>
                {
                    { AzureApiResult._CALLBACK_ID_KEY, callbackID },
                    { AzureApiResult._DATA_KEY, response },
                    { AzureApiResult._ERROR_KEY, error }
                };
            var apiResponseStr = MiniJSON.Serialize(apiResponseDic);
			
			
            receiver.SendMessage("invokeApiComplete", apiResponseStr);
        }
    }
}
