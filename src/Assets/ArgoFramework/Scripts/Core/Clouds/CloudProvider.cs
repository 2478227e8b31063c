/*
 * Abstract base for cloud backends. It stores the typed settings and the cloud type given to its
 * constructor, and it exposes an Enable flag that only subclasses can set. It also declares
 * factory methods for the init, get and set requests, and it lets subclasses raise OnDataChanged
 * through DataChanged.
 */
using System;
using Assets.ArgoFramework.Scripts.Core.Clouds.Datas;
using Assets.ArgoFramework.Scripts.Core.Clouds.Requests;
using Assets.ArgoFramework.Scripts.Core.SyncCodes.Requests;

namespace Assets.ArgoFramework.Scripts.Core.Clouds
{
    public abstract class CloudProvider<TSettings> : global::ArgoFramework.ILogContext, ICloudProvider, IRequestProvider
        where TSettings : ICloudSettings        
    {
        public event Action OnDataChanged;

        private readonly TSettings settings;
        private readonly CloudType cloudType;

        protected CloudProvider(TSettings settings, CloudType cloudType)
        {
            global::ArgoFramework.DebugController.Log(string.Format("start initalize {0} provider", cloudType));
            this.settings = settings;
            this.cloudType = cloudType;
        }

        /// <summary>
        /// The explicit interface member upcasts the typed settings, so CloudManager can read them
        /// without knowing TSettings.
        /// </summary>
        ICloudSettings ICloudProvider.Settings
        {
            get
            {
                return (ICloudSettings)Settings;
            }
        }

        public CloudType CloudType
        {
            get
            {
                return cloudType;
            }
        }

        protected TSettings Settings
        {
            get
            {
                return settings;
            }
        }

        /// <summary>
        /// False until a subclass sets it; CloudManager.Enable reads it.
        /// </summary>
        public bool Enable { get; protected set; }

        public abstract ICloudInitRequest Init();
        public abstract ICloudGetDataRequest<TCloudData> GetData<TCloudData>(string key) where TCloudData : CloudData;
        public abstract ICloudSetDataRequest SetData<TCloudData>(TCloudData data) where TCloudData : CloudData;

        /// <summary>
        /// Subclasses call this when stored data changes; CloudManager subscribes to the event and
        /// re-raises it.
        /// </summary>
        protected void DataChanged()
        {
            if (OnDataChanged != null)
            {
                OnDataChanged();
            }
        }
    }
}
