/*
 * A plugin whose one added member creates a cloud provider.
 */
using Assets.ArgoFramework.Scripts.Core.Plugins;

namespace Assets.ArgoFramework.Scripts.Core.Clouds
{
    public interface ICloudPlugin : IPlugin
    {
        ICloudProvider CreateCloudProvider();
    }
}
