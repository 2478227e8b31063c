/*
 * Init walks the configured plugins in order and keeps the first provider that a var server plugin
 * creates; with none, the analytics modules are told at once. Otherwise TryStart runs, and its
 * second callback saves the reload time on success and tells the analytics modules either way. The
 * view and catalog getters return empty results while no provider exists.
 */
using System;
using System.Collections.Generic;
using ArgoFramework;
using Assets.ArgoFramework.Scripts.Core.Configuration;
using Assets.ArgoFramework.Scripts.Core.PlatformConfigurations;
using Assets.ArgoFramework.Scripts.Core.Singletons;
using Assets.ArgoFramework.Scripts.Core.VarServers;
using Assets.Scripts.CommonImpl.Analytics;
using UnityEngine;

namespace Assets.Scripts.CommonImpl.VarServers
{
    /// <summary>
    /// Starts the remote vars at launch through the configuration's var server plugin. When they
    /// are in (or stay at their defaults), the analytics modules are told.
    /// </summary>
    public class CreepsVarServerManager : Singleton<CreepsVarServerManager>
    {
        public const string LastVarsReloadDatetimeConfig = "LastVarsReloadDatetimeConfig";

        private IVarServerProvider provider;

        protected override void Init(GameObject root)
        {
            foreach (var plugin in PlatformSettings.Instance.Configuration.Plugins)
            {
                var varServerPlugin = plugin as IVarServerPlugin;
                // The assignment sits inside the condition: a plugin that returns null leaves
                // provider null, and the loop goes on to the next plugin.
                if (varServerPlugin != null && (provider = varServerPlugin.CreateVarServerProvider()) != null)
                    break;
            }
            if (provider == null)
            {
                AnalyticsModulesManager.OnAllVarsLoaded();
                return;
            }
            provider.TryStart(enabled => DebugController.Log("var server enabled: " + enabled), loaded =>
            {
                if (loaded)
                    ConfigManager.SaveConfig(LastVarsReloadDatetimeConfig, new CreepsVarServerConfig { LastVarsReloadDatetime = DateTime.UtcNow });
                AnalyticsModulesManager.OnAllVarsLoaded();
            });
        }

        public Dictionary<string, string> GetVarsView()
        {
            return provider == null ? new Dictionary<string, string>() : provider.GetVarsView();
        }

        public string GetAzureCatalog()
        {
            return provider == null ? string.Empty : provider.GetAzureCatalog();
        }
    }
}
