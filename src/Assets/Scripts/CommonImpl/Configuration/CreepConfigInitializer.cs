/*
 * Adds three game-specific entries after the base initializer has run: the var server reload-time
 * config and the engagement-funnel and user-activity analytics configs. All three are stored with
 * the XmlPlayerPrefs format. Each entry uses one constant as both its dictionary key and its
 * storage path, and names the type that the stored data maps to.
 */
using System.Collections.Generic;
using Assets.ArgoFramework.Scripts.Core.Configuration;
using Assets.Scripts.CommonImpl.Analytics.AnalyticsModules;
using Assets.Scripts.CommonImpl.VarServers;

namespace Assets.Scripts.CommonImpl.Configuration
{
    public class CreepConfigInitializer : ConfigInitializer
    {
        public override void Init()
        {
            // Base registration runs first, so the game entries are added after whatever the base
            // class sets up.
            base.Init();
            // Dictionary.Add throws on a duplicate key, so the three key constants must stay
            // distinct.
            var infos = new Dictionary<string, ConfigInfo>();
            infos.Add(CreepsVarServerManager.LastVarsReloadDatetimeConfig, new ConfigInfo
            {
                Format = XmlPlayerPrefs,
                ObjectType = typeof(CreepsVarServerConfig),
                Path = CreepsVarServerManager.LastVarsReloadDatetimeConfig
            });
            infos.Add(EngagementFunnelAnalyticsModule.EngagementFunnelAnalyticsConfig, new ConfigInfo
            {
                Format = XmlPlayerPrefs,
                ObjectType = typeof (EngagementFunnelAnalyticsConfig),
                Path = EngagementFunnelAnalyticsModule.EngagementFunnelAnalyticsConfig
            });
            infos.Add(UserActivityAnalyticsModule.UserActivityAnalyticsConfig, new ConfigInfo
            {
                Format = XmlPlayerPrefs,
                ObjectType = typeof (UserActivityAnalyticsConfig),
                Path = UserActivityAnalyticsModule.UserActivityAnalyticsConfig
            });
            ConfigManager.RegisterConfigInfos(infos);
        }
    }
}
