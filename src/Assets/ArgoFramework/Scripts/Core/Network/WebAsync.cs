/*
 * Wraps one WebRequest as a scenario item that a scenario can poll. Play starts the asynchronous
 * request once. The completion callback can run on another thread, so it stores either the
 * response or the error text first and sets the volatile isComplete flag last. A poller that sees
 * IsComplete return true can then read requestState.
 */
using System;
using System.Net;
using Assets.ArgoFramework.Scripts.Core.SyncCodes.SyncScenario;

namespace Assets.ArgoFramework.Scripts.Core.Network
{
    /// <summary>
    /// A web request as a scenario item: Play sends it, and it completes once
    /// requestState.webResponse or requestState.errorMessage is set. Stop aborts it.
    /// </summary>
    public class WebAsync : ISyncScenarioItem
    {
        public class RequestState
        {
            public WebResponse webResponse;
            public string errorMessage;
        }

        public readonly RequestState requestState = new RequestState();

        private readonly WebRequest request;
        private bool isStarted;
        private volatile bool isComplete;

        public WebAsync(WebRequest request)
        {
            this.request = request;
        }

        public void Play()
        {
            // Later calls to Play are ignored, so the request is sent at most once.
            if (isStarted) return;
            isStarted = true;
            try
            {
                request.BeginGetResponse(onResponse, null);
            }
            catch (Exception e)
            {
                // If BeginGetResponse throws at once, no callback will come, so the item completes
                // right here with the error.
                requestState.errorMessage = e.Message;
                isComplete = true;
            }
        }

        private void onResponse(IAsyncResult result)
        {
            try
            {
                requestState.webResponse = request.EndGetResponse(result);
            }
            catch (Exception e)
            {
                requestState.errorMessage = e.Message;
            }
            isComplete = true;
        }

        public void Stop()
        {
            // Only a request that has started and not yet finished is aborted. Pause does nothing,
            // so a paused item keeps downloading.
            if (isStarted && !isComplete) request.Abort();
        }

        public void Pause()
        {
        }

        public bool IsComplete()
        {
            return isComplete;
        }
    }
}
