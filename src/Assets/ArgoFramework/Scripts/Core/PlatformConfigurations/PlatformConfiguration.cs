using Assets.ArgoFramework.Scripts.Core.Plugins;

namespace Assets.ArgoFramework.Scripts.Core.PlatformConfigurations
{
    /// <summary>
    /// Bundle identifier and the plugins (ads, billing, social... providers) of one platform.
    /// </summary>
    public class PlatformConfiguration
    {
        public PlatformConfiguration(string bundleIdentifier, IPlugin[] plugins)
        {
            BungleID = bundleIdentifier;
            Plugins = plugins;
        }

        public string BungleID { get; private set; }

        public IPlugin[] Plugins { get; private set; }
    }
}
