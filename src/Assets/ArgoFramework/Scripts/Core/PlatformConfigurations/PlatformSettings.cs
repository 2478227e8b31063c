/*
 * Loads its asset through PathSettings and holds the platform and bundle version. Configuration is
 * built lazily on first read.
 */
using Assets.ArgoFramework.Scripts.Core.IoC;
using Assets.ArgoFramework.Scripts.Core.Singletons;

namespace Assets.ArgoFramework.Scripts.Core.PlatformConfigurations
{
    /// <summary>
    /// Target platform and bundle version (asset Resources/Settings/PlatformSettings). The configuration comes
    /// from the registered IPlatformConfigurationFactory.
    /// </summary>
    public class PlatformSettings : SettingsSingleton<PlatformSettings, PlatformSettings.PathSettings>
    {
        public class PathSettings : ISettingsPath
        {
            public string GetFolder() { return "Settings"; }
            public string GetFileName() { return "PlatformSettings"; }
        }

        public PlatformType PlatformType;

        public string BundleVersion;

        private PlatformConfiguration configuration;

        public PlatformConfiguration Configuration
        {
            get
            {
                // The result is cached, so changing PlatformType afterwards does not rebuild it. A
                // null result is not cached and is requested again on the next read.
                return configuration ?? (configuration = IoCContainer.GetInstance<IPlatformConfigurationFactory>()
                    .GetPlatformConfiguration(PlatformType));
            }
        }
    }
}
