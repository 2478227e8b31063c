/*
 * Reads one key from iCloud. If the provider is disabled, the request fails at once. Otherwise it
 * subscribes to the shared data-received event, requests the key, and completes on the first event
 * whose key matches, converting the payload through ICloudDataProvider.
 */
using Assets.ArgoFramework.Scripts.Core.Clouds.Datas;
using Assets.ArgoFramework.Scripts.Core.Clouds.Requests;

namespace Assets.Extensions.Argo.IOSNative.CloudProviers.Request
{
    public class ICloudCloudGetDataRequest<TCloudData> : CloudGetDataRequest<TCloudData, ICloudCloudProvider, IICloudCloudSettings>
        where TCloudData : CloudData
    {
        private TCloudData data;
        private bool isSubscrebed;
        private readonly string requestedKey;

        /// <summary>
        /// The key is stored before the request goes out because the handler needs it to filter
        /// events for other keys.
        /// </summary>
        public ICloudCloudGetDataRequest(string key, ICloudCloudProvider provider) : base(provider)
        {
            requestedKey = key;
            if (!Provider.Enable)
            {
                Complete(false);
            }
            else
            {
                // Subscribing before requestDataForKey means a response raised during that call is
                // not missed.
                isSubscrebed = true;
                iCloudManager.OnCloudDataReceivedAction += OnCloudDataReceivedAction;
                iCloudManager.Instance.requestDataForKey(key);
            }
        }
        
        public override TCloudData Data
        {
            get { return data; }
        }

        public override void Dispose()
        {
            // Unsubscribing only when subscribed lets a request that failed early be disposed
            // without touching the event.
            if (isSubscrebed)
            {
                iCloudManager.OnCloudDataReceivedAction -= OnCloudDataReceivedAction;
            }
            base.Dispose();
        }

        /// <summary>
        /// Completes as successful on the first data event for the requested key. The payload
        /// is converted to TCloudData by ICloudDataProvider.
        /// </summary>
        protected virtual void OnCloudDataReceivedAction(iCloudData cloudData)
        {
            if (cloudData.key != requestedKey)
            {
                return;
            }
            data = ICloudDataProvider.Create<TCloudData>(cloudData);
            Complete(true);
        }
    }
}
