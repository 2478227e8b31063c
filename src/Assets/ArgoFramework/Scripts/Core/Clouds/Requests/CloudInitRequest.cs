/*
 * Base for provider initialisation requests. CloudManager.Init checks only their success.
 */
namespace Assets.ArgoFramework.Scripts.Core.Clouds.Requests
{
    public abstract class CloudInitRequest<TProvider, TSettings> :
        CloudRequest<TProvider, TSettings>, ICloudInitRequest
        where TProvider : CloudProvider<TSettings>
        where TSettings : ICloudSettings
    {
        protected CloudInitRequest(TProvider provider)
            : base(provider)
        {
        }
    }
}
