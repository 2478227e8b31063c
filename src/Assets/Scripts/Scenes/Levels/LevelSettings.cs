/*
 * Level lists per game configuration, held as a list settings singleton in which each
 * GameConfigurationSettings entry ties a configuration type to its level templates. GameSettings
 * prefers the loaded var result over the serialized list. CurrentSettings picks the entry for the
 * type currently set in the configuration changer's settings and caches it until that type or the
 * var value changes.
 */
using System.Collections.Generic;
using System.Linq;
using Assets.ArgoFramework.Scripts.Core.VarServers.Serialization;
using Assets.ArgoFramework.Scripts.Core.VarServers.Settings;
using Assets.Scripts.ConfigurationChanger;
using UnityEngine;
using System;
using Assets.ArgoFramework.Scripts.Core.Singletons;
using UnityEngine.Serialization;

namespace Assets.Scripts.Scenes.Levels
{
    public class LevelSettings : VarListSettingsSingleton<LevelSettings, LevelSettings.Path, LevelSettings.GameConfigurationSettings>
    {
        [FormerlySerializedAs("GameSettings")] [SerializeField]
        private List<GameConfigurationSettings> _gameSettings = new List<GameConfigurationSettings>();

        [NonSerialized]
        private GameConfigurationSettings _currentSettings;

        public GameConfigurationSettings CurrentSettings
        {
            get
            {
                // The list is searched again when the cache is empty or its type no longer
                // matches; if no entry matches, Find returns null and the search repeats on every
                // access.
                return _currentSettings == null || _currentSettings.GameType != currentType
                ? (_currentSettings = GameSettings.Find(s => s.GameType == currentType))
                : _currentSettings;
            }
        }

        private static GameConfigurationType currentType
        {
            get
            {
                return SettingsSingleton<Assets.Scripts.ConfigurationChanger.GameConfigurationSettings,
                    Assets.Scripts.ConfigurationChanger.GameConfigurationSettings.SettingsPath>.Instance.CurrentType;
            }
        }

        protected override void OnVarValueChanged()
        {
            // Clearing the cache makes the next CurrentSettings read search the new var result
            // instead of keeping an entry from the old list.
            _currentSettings = null;
            base.OnVarValueChanged();
        }

        public override string VarName { get { return "LevelSettings"; } }

        /// <summary>
        /// Gives the base class the local serialized list, not VarResult.
        /// </summary>
        protected override List<GameConfigurationSettings> ItemsInternal
        {
            get
            {
                return _gameSettings;
            }
        }

        public List<GameConfigurationSettings> GameSettings
        {
            get
            {
                return VarResult ?? _gameSettings;
            }
        }

		public class Path : ISettingsPath
		{
			public string GetFolder() { return "Settings"; }

			public string GetFileName() { return "LevelSettings"; }
		}

		/// <summary>
		/// Stored as "t", the configuration type as a long, and "l", the list of template
		/// dictionaries.
		/// </summary>
		[Serializable]
		public class GameConfigurationSettings : IVarSerializable
		{
			private const string _T_KEY = "t";
			private const string _L_KEY = "l";

			public GameConfigurationType GameType;
			public List<LevelTemplate> LevelTemplates;

			public Dictionary<string, object> ToDictionary()
			{
				var returnValue = new Dictionary<string, object>();
				returnValue[_T_KEY] = (long)GameType;
				returnValue[_L_KEY] = LevelTemplates.Select(t => (object)t.ToDictionary()).ToList();
				return returnValue;
			}

			public void FromDictionary(Dictionary<string, object> dic)
			{
				// Unboxed as long and narrowed through int before the enum cast, so the entry must
				// be a boxed long.
				GameType = (GameConfigurationType)(int)(long)dic[_T_KEY];
				LevelTemplates = ((List<object>)dic[_L_KEY]).Select(o => VarSerializableUtils.FromDictionary<LevelTemplate>((Dictionary<string, object>)o)).ToList();
			}
		}
    }
}
