/*
 * Base request bound to a concrete provider type, so subclasses can call that provider's public
 * members without casting. The provider is fixed at construction.
 */
using Assets.ArgoFramework.Scripts.Core.Clouds.Datas;
using Assets.ArgoFramework.Scripts.Core.Clouds.Requests;
using Assets.ArgoFramework.Scripts.Core.SyncCodes.Requests;

namespace Assets.ArgoFramework.Scripts.Core.Clouds
{
    public abstract class CloudRequest<TProvider, TSettings> : Request
        where TProvider : CloudProvider<TSettings>
        where TSettings : ICloudSettings
    {
        protected TProvider Provider
        {
            get;
            private set;
        }

        protected CloudRequest(TProvider provider)
        {
            Provider = provider;
        }
    }
}
