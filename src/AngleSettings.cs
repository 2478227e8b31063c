/*
 * Holds a singleton settings object with a serialized list of angle-selection strategy templates
 * and finds one by defence group type. The exposed list is VarResult when that is non-null,
 * otherwise the serialized field.
 */
using System.Collections.Generic;
using Assets.ArgoFramework.Scripts.Core.Singletons;
using Assets.ArgoFramework.Scripts.Core.VarServers.Settings;
using Assets.Scripts.Base.Angles;
using Assets.Scripts.Scenes.Levels;
using UnityEngine;


public class AngleSettings: 
	VarListSettingsSingleton<AngleSettings,AngleSettings.PrefabPath,SelectAngleStrategyTemplate>
{
	public class PrefabPath: ISettingsPath
	{
		public string GetFolder() { return "Settings"; }
		public string GetFileName() { return "AngleSettings"; }
	}

	public override string VarName { get { return "AngleSettings"; } }

	[SerializeField] List<SelectAngleStrategyTemplate> _selectAngleStrategies;

	protected override List<SelectAngleStrategyTemplate> ItemsInternal { get { return _selectAngleStrategies; } }

	public List<SelectAngleStrategyTemplate> SelectAngleStrategies
	{
		get
		{
			return VarResult ?? _selectAngleStrategies;
		}
	}

	public SelectAngleStrategyTemplate GetTemplate(DefencesGroupType type)
	{
		// Find returns the first matching template, or the default value when none matches, so
		// callers must handle a missing entry.
		return SelectAngleStrategies.Find(s => s.DefencesGroupType == type);
	}

		
}
