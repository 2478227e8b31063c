/*
 * Holds the settings for game configurations: each entry pairs a configuration type with a list of
 * per-scene flags, and SceneAttribute marks that list. The settings singleton gets its asset
 * folder and file name from SettingsPath and stores the currently selected type.
 */
using System;
using System.Collections.Generic;

using Assets.ArgoFramework.Scripts.Core.Singletons;

namespace Assets.Scripts.ConfigurationChanger
{
  public class SceneAttribute : UnityEngine.PropertyAttribute
  {
  }

  [Serializable]
  public class GameConfigurationTypeSettings
  {
    public GameConfigurationType Type;
    [Scene]
    public List<bool> Scenes;
  }

  public class GameConfigurationSettings : SettingsSingleton<GameConfigurationSettings, GameConfigurationSettings.SettingsPath>
  {
    public class SettingsPath : ISettingsPath
    {
      #region ISettingsPath implementation

      public string GetFolder()
      {
        return "Settings";
      }

      public string GetFileName()
      {
        return "GameConfigurationSettings";
      }

      #endregion
    }

    public GameConfigurationType CurrentType;
  }
}
