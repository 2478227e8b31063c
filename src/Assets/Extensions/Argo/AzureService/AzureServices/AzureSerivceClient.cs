/*
 * Singleton client that sends named API requests to a platform implementation and routes each
 * answer back to the caller's callback. Init takes the first AzureServicePlugin in the platform
 * configuration and builds the WWW implementation with its app URL; without a plugin, impl stays
 * null and InvokeApi does nothing. InvokeApi registers the callback with CallbackManager and
 * passes the returned string ID to the implementation. invokeApiComplete wraps an incoming message
 * in an AzureApiResult, and CallbackManager runs and then drops the callback stored under its
 * CallbackId.
 */
#region Usings

using Assets.Extensions.Argo.AzureService.AzureServices.Implimentations;
using Assets.Extensions.Argo.AzureService.AzureServices.Request;
using Assets.Extensions.Argo.AzureService.AzureServices.Results;
using Assets.ArgoFramework.Scripts.Core.PlatformConfigurations;
using Assets.ArgoFramework.Scripts.Core.Singletons;
using ArgoFramework;
using System.Collections.Generic;
using UnityEngine;

#endregion

namespace Assets.Extensions.Argo.AzureService.AzureServices
{
    public class AzureSerivceClient : Singleton<AzureSerivceClient>, ILogContext
    {
        private IAzureServiceClientImpl impl;

        /// <summary>
        /// Shared by every request on this client, so IDs are unique per client instance.
        /// </summary>
        internal readonly CallbackManager CallbackManager = new CallbackManager();

        public AzureSerivceClient()
        {
        }

        protected override void Init(GameObject root)
        {
            AzureServicePlugin plugin = null;
            // The loop stops at the first match; if none matches, plugin ends as null from the
            // last failed cast.
            foreach (var p in PlatformSettings.Instance.Configuration.Plugins)
            {
                plugin = p as AzureServicePlugin;
                if (plugin != null)
                {
                    break;
                }
            }

            if (plugin == null)
            {
                DebugController.LogError<AzureSerivceClient>("Can't initialize: Platform have not AzureServicePlugin");
                return;
            }

            impl = new WWWAzureServiceClientImpl(gameObject, plugin.Settings.AppUrl);
            if (impl == null)
            {
                DebugController.LogError<AzureSerivceClient>(string.Format("Can't initialize: Have not impl for for this Platform({0})", PlatformSettings.Instance.PlatformType));
            }
            else
            {
                DebugController.Log<AzureSerivceClient>("IAzureServiceClientImpl: " + impl.GetType().Name);
            }
        }

        public void InvokeApi(IAzureApiRequest request, AzureApiCallback<AzureApiResult> result)
        {
            DebugController.Log<AzureSerivceClient>("invokeApiStart: " + request);
            if (impl != null)
            {
                // A null callback gets a null ID, which the implementation still receives.
                impl.InvokeApi(request, CallbackManager.AddCallback(result));
            }
        }

        private void invokeApiComplete(string message)
        {
            DebugController.Log<AzureSerivceClient>("invokeApiComplete: " + message);
            var result = new AzureApiResult(message);
            CallbackManager.OnComplete(result);
        }
    }

    internal class CallbackManager : ILogContext
    {
        /// <summary>
        /// Starts at zero and is incremented before use, so the first request gets ID "1", the next
        /// "2", and so on.
        /// </summary>
        private int nextAsyncId;

        private IDictionary<string, object> delegates = new Dictionary<string, object>();

        public CallbackManager()
        {
        }

        public string AddCallback<T>(AzureApiCallback<T> callback) where T : IAzureApiResult
        {
            if (callback == null)
            {
                return null;
            }

            nextAsyncId++;
            DebugController.Log<CallbackManager>("add request " + nextAsyncId);
            delegates.Add(nextAsyncId.ToString(), callback);
            return nextAsyncId.ToString();
        }

        /// <summary>
        /// Results whose ID is not registered are ignored, and each callback is removed only after
        /// it has run, so a callback that throws stays registered.
        /// </summary>
        public void OnComplete(IInternalAzureApiResult result)
        {
            DebugController.Log<CallbackManager>("comlete " + result.CallbackId);
            if (result.CallbackId == null)
            {
                DebugController.LogError<CallbackManager>("result == null || result.CallbackId == null");
                return;
            }

            DebugController.Log<CallbackManager>("comlete " + result.CallbackId);
            object callback;
            if (delegates.TryGetValue(result.CallbackId, out callback))
            {
                callCallback(callback, result);
                delegates.Remove(result.CallbackId);
            }
        }

        /// <summary>
        /// Only AzureApiCallback&lt;AzureApiResult&gt; is handled; a callback of any other type
        /// throws NotSupportedException.
        /// </summary>
        private static void callCallback(object callback, IInternalAzureApiResult result)
        {
            if (callback == null || result == null)
            {
                return;
            }
            if (TryCallCallback<AzureApiResult>(callback, result))
            {
                return;
            }
            throw new System.NotSupportedException("Unexpected result type: " + callback.GetType().FullName);
        }

        private static bool TryCallCallback<T>(object callback, IInternalAzureApiResult result) where T : IAzureApiResult
        {
            var cb = callback as AzureApiCallback<T>;
            if (cb != null)
            {
                // The cast to T throws if the result is not of the callback's result type.
                cb((T)result);
                return true;
            }
            return false;
        }
    }
}
