using Assets.ArgoFramework.Scripts.Core.Clouds;

namespace Assets.Extensions.Argo.IOSNative.CloudProviers
{
    /// <summary>
    /// This plugin gives the cloud manager the iCloud provider, with the settings its caller hands in.
    /// </summary>
    public class ICloudCloudPlugin : ICloudPlugin
    {
        public const string IDENTIFIER = "ICLOUD_ARGO_PLUGIN";
        private readonly IICloudCloudSettings cloudSettings;

        public ICloudCloudPlugin(IICloudCloudSettings cloudSettings)
        {
            this.cloudSettings = cloudSettings;
        }

        ICloudProvider ICloudPlugin.CreateCloudProvider()
        {
            return new ICloudCloudProvider(cloudSettings);
        }

        public string Identifier
        {
            get
            {
                return IDENTIFIER;
            }
        }
    }
}
