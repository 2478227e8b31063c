/*
 * Base for write requests. CloudManager.SetData reports only their success to the caller, with no
 * item attached.
 */
using Assets.ArgoFramework.Scripts.Core.Clouds.Datas;

namespace Assets.ArgoFramework.Scripts.Core.Clouds.Requests
{
    public abstract class CloudSetDataRequest<TProvider, TSettings> :
        CloudRequest<TProvider, TSettings>, ICloudSetDataRequest
        where TProvider : CloudProvider<TSettings>
        where TSettings : ICloudSettings
    {
        protected CloudSetDataRequest(TProvider provider)
            : base(provider)
        {
        }
    }
}
