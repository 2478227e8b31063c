/*
 * Serves configurable variables backed by files in an Azure catalog. TryStart runs a coroutine
 * that downloads an enable file and parses it into a config. If the config enables the server, the
 * coroutine initializes geolocation, defines every configured var through Define, and waits for
 * each var's load callback before reporting completion. Define builds an A/B test var when the
 * config targets that name at the player's country, and a cached var otherwise. The varsLoading
 * flag stops overlapping loads.
 */
using Assets.ArgoFramework.Scripts.Core;
using Assets.ArgoFramework.Scripts.Core.GeoLocations;
using Assets.ArgoFramework.Scripts.Core.Helpers;
using Assets.ArgoFramework.Scripts.Core.Singletons;
using Assets.ArgoFramework.Scripts.Core.SyncCodes;
using Assets.ArgoFramework.Scripts.Core.VarServers;
using Assets.ArgoFramework.Scripts.Core.VarServers.Vars;
using Assets.Extensions.Argo.ArgoVarServer;
using Assets.Extensions.Argo.ArgoVarServer.VarServerProvider.Caches;
using AzureCommon;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace Assets.Extensions.Argo.ArgoVarServer.VarServerProvider
{
    public class ArgoServerProvider : VarServerProvider<IArgoVarServerSettings>
    {
        VarServerConfig varConfig;
        private readonly VarCache cache;
        private bool varsLoading;

        public ArgoServerProvider(IArgoVarServerSettings settings) : base(settings)
        {
            // The cache uses the serializer from the settings, or the default serializer when none
            // is set.
            cache = new VarCache(Settings.VarCacheSerializer ?? new DefaultVarCacheSerializer());
        }

        public void Track(string key, double value)
        {
        }

        public override void TryStart(VarServerEnableEventHadler callback, Action<bool> loadVarsCallback)
        {
            // A call made while a load is running is ignored. Once the coroutine clears the flag,
            // a later call starts a fresh download.
            if (varsLoading)
                return;

            Singleton<SyncCode>.Instance.StartCoroutine(loadVars(callback, loadVarsCallback));
        }

        protected virtual void onAllVarsLoaded(bool loaded)
        {
        }

        public override IServerVar Define(string name, object defaultValue, bool loadOnlyNewVersion, Action<bool> loadCallback)
        {
            // Only string defaults are accepted. For any other type MaybeThrow may throw, and if
            // it does not, the caller gets null.
            if (!(defaultValue is string))
            {
                ExceptionHelper.MaybeThrow(new NotSupportedException($"Default value for \"{name}\" not recognized or supported."));
                return null;
            }

            IServerVar var;
            // isAbTestVar reads varConfig, so a name defined before the config is parsed always
            // becomes a cached ArgoVar.
            if (isAbTestVar(name))
                var = new ArgoTestVar(name, (string)defaultValue, Settings, loadCallback);
            else
                var = new ArgoVar(name, (string)defaultValue, cache, Settings, loadOnlyNewVersion, loadCallback);

            return var;
        }

        private IEnumerator loadVars(VarServerEnableEventHadler callback, Action<bool> loadVarsCallback)
        {
            varsLoading = true;
            var www = WWWHelper.CreateWWW(AzureHelper.GetFileUrl(Settings.GetArgoAzureCatalog(), Settings.EnableArgoServerFile));
            yield return www;

            if (string.IsNullOrEmpty(www.error))
            {
                varConfig = VarServerConfig.Parse(www.text);

                int loadedVarsCount = 0;

                if (varConfig.ServerEnable)
                {
                    yield return GeoLocation.Initialize();
                    // The counter starts at the number of vars, and each var's load callback
                    // lowers it by one. With 3 vars, the wait below ends after three callbacks
                    // have run.
                    loadedVarsCount = Settings.Vars.Count();
                    foreach (var var in Settings.Vars)
                    {
                        Action<bool> loadVarCallback = new Action<bool>(
                            delegate (bool r)
                            {
                                loadedVarsCount--;
                            }
                        );
                        var.Define(this, loadVarCallback);
                    }
                }

                // callback reports the enable state before the vars finish loading.
                // loadVarsCallback fires only after the wait.
                callback(varConfig.ServerEnable);
                // Polls once per frame. If the server is disabled, the count stays 0 and the loop
                // is skipped.
                while (loadedVarsCount > 0)
                    yield return null;

                loadVarsCallback(true);
                varsLoading = false;
            }
            else
            {
                global::ArgoFramework.DebugController.LogError($"!!! (varConfig not loaded) try load {AzureHelper.GetFileUrl(Settings.GetArgoAzureCatalog(), Settings.EnableArgoServerFile)}, www return: {www.error}", null);
                // On a download error, both callbacks receive false and the flag is cleared, so
                // TryStart can retry.
                callback(false);
                loadVarsCallback(false);
                varsLoading = false;
            }
            
        }

        private bool isAbTestVar(string varName)
        {
            if (varConfig != null && varConfig.TestVars.ContainsKey(varName))
            {
                var countries = varConfig.TestVars[varName];
                // A listed name is a test var when its country list is null or empty, contains
                // "ALL", or contains the upper-cased current country code. Names missing from
                // TestVars never are.
                return countries == null || ListHelper.IsEmpty(countries) || countries.Contains("ALL") || countries.Contains(GeoLocation.CountryCode.ToUpper());
            }
            return false;
        }
        
        public override Dictionary<string, string> GetVarsView()
        {
            var result = new Dictionary<string, string>();
            foreach (var var in Settings.Vars)
            {
                // Dictionary.Add throws if two vars share a name.
                result.Add(var.Name, var.ValueViewJson);
            }
            return result;
        }

        public override string GetAzureCatalog()
        {
            // Without settings there is no catalog, so an empty string is returned.
            if (Settings == null)
                return string.Empty;

            return Settings.GetArgoAzureCatalog();
        }
    }
}
