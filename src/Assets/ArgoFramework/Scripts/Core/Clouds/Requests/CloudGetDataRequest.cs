/*
 * Base for read requests. It binds the provider type and exposes the entry it read as Data, which
 * CloudManager.GetData passes on only when the request succeeded.
 */
using Assets.ArgoFramework.Scripts.Core.Clouds.Datas;

namespace Assets.ArgoFramework.Scripts.Core.Clouds.Requests
{
    public abstract class CloudGetDataRequest<TCloudData, TProvider, TSettings> :
        CloudRequest<TProvider, TSettings>, ICloudGetDataRequest<TCloudData>
        where TCloudData : CloudData
        where TProvider : CloudProvider<TSettings>
        where TSettings : ICloudSettings
    {
        public abstract TCloudData Data { get; }

        protected CloudGetDataRequest(TProvider provider)
            : base(provider)
        {
        }
    }
}
