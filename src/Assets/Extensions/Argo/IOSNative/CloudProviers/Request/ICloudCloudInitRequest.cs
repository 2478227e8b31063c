/*
 * Waits for the provider's iCloud initialisation. It completes at once if the provider is already
 * Inited. Otherwise it subscribes to the init event and calls InitInternal, which does nothing if
 * another request has already started init, so this request just waits for the same event.
 */
using Assets.ArgoFramework.Scripts.Core.Clouds.Requests;

namespace Assets.Extensions.Argo.IOSNative.CloudProviers.Request
{
    public class ICloudCloudInitRequest : CloudInitRequest<ICloudCloudProvider, IICloudCloudSettings>
    {
        private readonly bool subscribed;
        
        public ICloudCloudInitRequest(ICloudCloudProvider provider) : base(provider)
        {
            if (Provider.InitState == ICloudInitState.Inited)
            {
                Complete(true);
            }
            else
            {
                subscribed = true;
                iCloudManager.OnCloundInitAction += onCloundInitAction;
                Provider.InitInternal();
            }
        }

        /// <summary>
        /// This completes as true even when init failed. Callers must check Provider.Enable for the
        /// actual outcome.
        /// </summary>
        private void onCloundInitAction(ISN_Result isnResult)
        {
            Complete(true);;
        }

        public override void Dispose()
        {
            if (subscribed)
            {
                iCloudManager.OnCloundInitAction -= onCloundInitAction;
            }
            base.Dispose();
        }
    }
}
