/*
 * Connects the framework's cloud provider to iCloud. It tracks initialisation in a three-state
 * field so the native init is started at most once from NonInited. The constructor subscribes to
 * the data-received and init events for the provider's lifetime. Every data event, whatever its
 * key, raises DataChanged, and a successful init raises it too. The init result decides Enable,
 * which the get and set requests check before touching iCloud.
 */
using ArgoFramework;
using Assets.ArgoFramework.Scripts.Core.Clouds;
using Assets.ArgoFramework.Scripts.Core.Clouds.Requests;
using Assets.Extensions.Argo.IOSNative.CloudProviers.Request;

namespace Assets.Extensions.Argo.IOSNative.CloudProviers
{
    public class ICloudCloudProvider: CloudProvider<IICloudCloudSettings>
    {
        public ICloudInitState initState;
        
        public ICloudCloudProvider(IICloudCloudSettings settings) : base(settings, CloudType.ICloud)
        {
            iCloudManager.OnCloudDataReceivedAction += iCloudData =>
            {
                DataChanged();
            };
            iCloudManager.OnCloundInitAction += onCloundInitAction;
        }

        public override ICloudInitRequest Init()
        {
            return new ICloudCloudInitRequest(this);
        }

        public override ICloudGetDataRequest<TCloudData> GetData<TCloudData>(string key)
        {
            return new ICloudCloudGetDataRequest<TCloudData>(key, this);
        }

        public override ICloudSetDataRequest SetData<TCloudData>(TCloudData data)
        {
            return new ICloudCloudSetDataRequest<TCloudData>(data, this);
        }

        public ICloudInitState InitState
        {
            get
            {
                return initState;
            }
            private set
            {
                initState = value;
                DebugController.Log(string.Format("ICloudCloudProvider.InitState changed to {0}", initState));
            }
        }

        /// <summary>
        /// Only a NonInited provider starts the native init. Calls made while Initing or after
        /// Inited do nothing, so concurrent init requests share one native call.
        /// </summary>
        public void InitInternal()
        {
            if(InitState == ICloudInitState.NonInited)
            {
                InitState = ICloudInitState.Initing;
                iCloudManager.instance.init();
            }
        }

        /// <summary>
        /// The state becomes Inited even when init fails. Enable alone records whether iCloud can
        /// be used, so a failed init is not retried through InitInternal.
        /// </summary>
        private void onCloundInitAction(ISN_Result isnResult)
        {
            InitState = ICloudInitState.Inited;
            Enable = isnResult.IsSucceeded;
            if (Enable)
            {
                DataChanged();
            }
        }
    }
}
