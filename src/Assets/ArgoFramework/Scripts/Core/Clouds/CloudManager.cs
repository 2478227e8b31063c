/*
 * Gives the rest of the game one entry point to cloud storage, backed by a single provider chosen
 * from the platform configuration's plugins. Init(root) goes through the plugins, keeps the
 * provider from the last ICloudPlugin that returns one, and relays that provider's OnDataChanged
 * through this manager's own event. The public Init, GetData and SetData methods each give the
 * inherited DoOne three things: a null context, a lambda that starts the provider request, and a
 * lambda that turns the finished request into a response. The result runs as a Unity coroutine,
 * and the caller's callback receives that response.
 */
using System;
using Assets.ArgoFramework.Scripts.Core.Clouds.Datas;
using Assets.ArgoFramework.Scripts.Core.Clouds.Requests;
using Assets.ArgoFramework.Scripts.Core.Clouds.Responses;
using Assets.ArgoFramework.Scripts.Core.PlatformConfigurations;
using Assets.ArgoFramework.Scripts.Core.Singletons;
using Assets.ArgoFramework.Scripts.Core.SyncCodes.Requests;

namespace Assets.ArgoFramework.Scripts.Core.Clouds
{
    public class CloudManager : RequestManager<CloudManagerContext, ICloudProvider, // common context & provider
        CloudManager> // only to notice type for RequestManager<..., self-type>
    {
        /// <summary>
        /// Stays null when no plugin supplies a provider; CurrentCloudType, CurrentSettings and
        /// Enable then fall back to Undefined, null and false.
        /// </summary>
        private ICloudProvider currentProvider;

        public event Action OnDataChanged;
        
        protected override void Init(UnityEngine.GameObject root)
        {
            var platformConfiguration = PlatformSettings.Instance.Configuration;
            // Each accepted provider is subscribed to onDataChanged, and each one overwrites
            // currentProvider, so with two cloud plugins the second one in the array becomes
            // current.
            for (var i = 0; i < platformConfiguration.Plugins.Length; i++)
            {
                var cloudPlugin = platformConfiguration.Plugins[i] as ICloudPlugin;
                if (cloudPlugin == null)
                {
                    continue;
                }
                var cloudProvider = cloudPlugin.CreateCloudProvider();
                if (cloudProvider == null)
                {
                    continue;
                }
                currentProvider = cloudProvider;
                currentProvider.OnDataChanged += onDataChanged;
                global::ArgoFramework.DebugController.Log("!!!!!!!!!!!!!!!SetCloudProvider " +
                                                      cloudProvider.GetType().Name + " [ " + cloudProvider.CloudType +
                                                      "] !!!!!!!!!!!!");
            }
            // Only a warning is logged here, so later requests will be given a null provider by
            // GetProvider.
            if (currentProvider == null)
            {
                global::ArgoFramework.DebugController.LogWarning(string.Format("configuration have not cloud provider [{0}]",
                    platformConfiguration.GetType().Name));
            }
        }

        /// <summary>
        /// The context is ignored; every request goes to the single current provider, which may be
        /// null.
        /// </summary>
        protected override ICloudProvider GetProvider(CloudManagerContext context)
        {
            return currentProvider;
        }

        public CloudType CurrentCloudType
        {
            get
            {
                return (currentProvider != null ? currentProvider.CloudType : CloudType.Undefined);
            }
        }

        protected ICloudSettings CurrentSettings
        {
            get
            {
                var result = (currentProvider != null ? currentProvider.Settings : null);
                return result;
            }
        }

        public UnityEngine.Coroutine Init(Action<CloudResponse> callback)
        {
            return StartCoroutine(DoOne(null, callback,
                provider => provider.Init(),
                (request, context) => new CloudResponse(isRequestSuccess(request))));
        }

        public UnityEngine.Coroutine GetData<TCloudData>(string key, Action<CloudResponseWithItem<TCloudData>> callback) where TCloudData : CloudData
        {
            return StartCoroutine(DoOne(null,
                callback,
                provider => provider.GetData<TCloudData>(key),
                (request, context) => {

                    // On failure the response carries a null item rather than whatever the request
                    // may hold in Data.
                    return isRequestSuccess(request)
                        ? new CloudResponseWithItem<TCloudData>(true, request.Data)
                        : new CloudResponseWithItem<TCloudData>(false, null);
                }));
        }

        public UnityEngine.Coroutine SetData<TCloudData>(TCloudData data, Action<CloudResponse> callback) where TCloudData : CloudData
        {
            return StartCoroutine(DoOne(null, callback,
                provider => provider.SetData(data),
                (request, context) => new CloudResponse(isRequestSuccess(request))));
        }

        public bool Enable
        {
            get
            {
                return (currentProvider != null)
                    && (currentProvider.Enable);
            }
        }

        /// <summary>
        /// A null request counts as a failure, so a provider that returns no request yields an
        /// unsuccessful response instead of an exception here.
        /// </summary>
        private static bool isRequestSuccess(IRequest request)
        {
            return (request != null) && (request.IsSuccess);
        }

        /// <summary>
        /// Forwards the provider's change notification to this manager's subscribers; the null
        /// check covers the case where nobody has subscribed.
        /// </summary>
        private void onDataChanged()
        {
            if (OnDataChanged != null)
            {
                OnDataChanged();
            }
        }
    }
}
