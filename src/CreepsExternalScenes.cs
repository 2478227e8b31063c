/*
 * Holds the names of the external scenes. The game-over scene name is a fixed string. The start
 * scene name depends on the configuration type: MultiLevels uses one scene and every other type
 * uses the single-level scene.
 */
using Assets.ArgoFramework.Scripts.Core.Singletons;
using Assets.Scripts.ConfigurationChanger;

public static class CreepsExternalScenes
{
    public static string ExternalGameOverScreen = "ExternalGameOverScreen";
    private static string _externalStartScreen;

    public static string ExternalStartScreen
    {
        get
        {
            // The choice is cached on first read, so later configuration changes do not change the
            // returned name.
            return _externalStartScreen ??
                   (_externalStartScreen =
                       SettingsSingleton<GameConfigurationSettings, GameConfigurationSettings.SettingsPath>.Instance
                           .CurrentType ==
                       GameConfigurationType.MultiLevels
                           ? "ExternalStartScreen"
                           : "SingleExternalStartScreen");
        }
    }
}
