/*
 * Keeps one named variable whose value is text fetched from a URL built by AzureHelper.GetFileUrl
 * from the catalog and the name, and mirrors it in a shared VarCache under that name. The
 * constructor drops a cached entry that is not a string, seeds the cache with the default if the
 * entry is absent, publishes the cached value at once, then starts the download coroutine on the
 * SyncCode singleton. When loadOnlyNewVersion is set, a HEAD request first compares the server's
 * Last-Modified header with the date cached under the name plus "-Last-Modified", and the download
 * is skipped if the cached date is not older. loadCallback receives true only after a successful
 * download has replaced the value.
 */
#region Usings

using Assets.ArgoFramework.Scripts.Core.GeoLocations;
using Assets.ArgoFramework.Scripts.Core.Helpers;
using Assets.ArgoFramework.Scripts.Core.Network;
using Assets.ArgoFramework.Scripts.Core.Singletons;
using Assets.ArgoFramework.Scripts.Core.SyncCodes;
using Assets.ArgoFramework.Scripts.Core.SyncCodes.SyncScenario.Implementations;
using Assets.ArgoFramework.Scripts.Core.VarServers.Vars;
using ArgoFramework;
using System;
using System.Collections;
using System.Globalization;
using System.Net;
using System.Runtime.CompilerServices;
using Assets.Extensions.Argo.ArgoVarServer.VarServerProvider.Caches;
using AzureCommon;
using UnityEngine;

#endregion

namespace Assets.Extensions.Argo.ArgoVarServer.VarServerProvider
{
    public class ArgoVar : ILogContext, IServerVar
    {
        /// <summary>
        /// Static and writable, so every instance returns the same pair through ValueGeo and
        /// ValueName, and changing one changes it for all instances.
        /// </summary>
        public static string GEO        = ("ALL");
        public static string VALUE_NAME = ("ST");

        private event Action valueChanged;
        public event Action ValueChanged
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add { valueChanged += value; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove { valueChanged -= value; }
        }

        public string ValueGeo
        {
            get { return GEO; }
        }

        public string ValueName
        {
            get { return VALUE_NAME; }
        }

        public string Value
        {
            get { return value; }
        }

        private readonly string name;
        private string value;
        private readonly VarCache cache;
        /// <summary>
        /// When false, the HEAD check is skipped and the value is downloaded on every construction.
        /// </summary>
        private readonly bool loadOnlyNewVersion;

        internal ArgoVar(string name, string defaultValue, VarCache cache,
                         IArgoVarServerSettings settings, bool loadOnlyNewVersion, Action<bool> loadCallback)
        {
            this.name = name;
            this.cache = cache;
            this.loadOnlyNewVersion = loadOnlyNewVersion;
            // An entry of any other type is discarded so that the default written below takes its
            // place.
            if (cache.ContainsKey(name) && !(cache[name] is string))
            {
                cache.Remove(name);
            }

            if (!cache.ContainsKey(name))
            {
                cache[name] = defaultValue;
            }

            // The cached value is published before any network work, so Value is usable
            // immediately; writing the same string back in changeValue is skipped by VarCache
            // without saving.
            changeValue(cache[name]);

            Singleton<SyncCode>.Instance.StartCoroutine(callValue(settings, loadCallback));
        }

        private IEnumerator callValue(IArgoVarServerSettings settings, Action<bool> loadCallback)
        {
            DebugController.Log(GetType(), string.Format("{0}: Start Load", name));
            // Stays null unless the server reports a date newer than the cached one, which is then
            // stored only after the download succeeds.
            string lastModified = null;
            if (loadOnlyNewVersion)
            {

                DebugController.Log(GetType(), string.Format("{0}: Need validate last modified date", name));
                var requestAnyURL = WebRequest.Create(AzureHelper.GetFileUrl(settings.GetArgoAzureCatalog(), name));
                requestAnyURL.Method = "HEAD";
                var requestAnyWA = new WebAsync(requestAnyURL);
                // Waits for whichever completes first, the HEAD request or a
                // TimeWaiterScenarioItem of 60.
                yield return Singleton<SyncCode>.Instance.WaitOperations(new FirstCompleteConditionWaiter((new CompleteScenarioItemConditionWaiter(requestAnyWA)),
                                                                                                          new CompleteScenarioItemConditionWaiter(new TimeWaiterScenarioItem(60))).PlayAndReturnSelf());
                if (!string.IsNullOrEmpty(requestAnyWA.requestState.errorMessage))
                {
                    DebugController.LogError(GetType(), string.Format("try load {0}, www return: {1}",
                                                                  AzureHelper.GetFileUrl(settings.GetArgoAzureCatalog(), name),
                                                                  requestAnyWA.requestState.errorMessage));
                    loadCallback(false);
                    yield break; //http error
                }

                // A missing response also counts as failure; the logged message may then be empty.
                if (requestAnyWA.requestState.webResponse == null)
                {
                    DebugController.LogError(GetType(), string.Format("try load {0}, www return: {1}",
                                                                  AzureHelper.GetFileUrl(settings.GetArgoAzureCatalog(), name),
                                                                  requestAnyWA.requestState.errorMessage));
                    loadCallback(false);
                    yield break; //http error
                }

                var modifiedDateString = requestAnyWA.requestState.webResponse.Headers.Get("Last-Modified");
                if (string.IsNullOrEmpty(modifiedDateString))
                {
                    DebugController.LogError(GetType(), string.Format("try load {0}, Header doesn't contains modified date field",
                                                                  AzureHelper.GetFileUrl(settings.GetArgoAzureCatalog(), name)));
                    loadCallback(false);
                    yield break;
                }

                // Parsed with the invariant culture and treated as UTC when the header carries no
                // zone.
                var modifiedDate = tryParseDate(modifiedDateString);
                if (modifiedDate != null)
                {
                    var lastModifiedCacheName = getLastModifiedCacheName();
                    var lastModifiedCacheDate = cache.ContainsKey(lastModifiedCacheName) ? tryParseDate(cache[lastModifiedCacheName].ToString()) : null;
                    // A missing or unparseable cached date, or one strictly older than the
                    // server's, leads to a download; an equal or later cached date skips it.
                    if ((lastModifiedCacheDate == null) || (lastModifiedCacheDate.Value < modifiedDate.Value))
                    {
                        DebugController.Log(GetType(), string.Format("Last Value[{0}] need load, modifiedDate: {1}, cashedData: {2}",
                                        name, modifiedDate, lastModifiedCacheDate));
                        // The new date is stored only after the download succeeds, so a failed
                        // download is retried next time.
                        lastModified = modifiedDateString;
                    }
                    else
                    {
                        DebugController.Log(GetType(), string.Format("Last Value[{0}] was loaded, modifiedDate: {1}, cashedData: {2}",
                                        name, modifiedDate, lastModifiedCacheDate));
                        // An up-to-date value also reports false, the same as an HTTP error.
                        loadCallback(false);
                        yield break;
                    }
                }
                else
                {
                    // An unparseable header is only logged: the code falls through to a full
                    // download, and lastModified stays null, so no date is cached afterwards.
                    DebugController.LogError(GetType(), string.Format("try load {0}, Can't parse server response",
                                                                  AzureHelper.GetFileUrl(settings.GetArgoAzureCatalog(), name)));
                }
            }

            var www = WWWHelper.CreateWWW(AzureHelper.GetFileUrl(settings.GetArgoAzureCatalog(), name));
            yield return www;

            // On a download error the value published from the cache stays as it was.
            if (!string.IsNullOrEmpty(www.error))
            {
                DebugController.LogError(GetType(), string.Format("try load {0}, www return: {1}",
                                                                  AzureHelper.GetFileUrl(settings.GetArgoAzureCatalog(), name),
                                                                  www.error));
                loadCallback(false);
                yield break; //http error
            }

            DebugController.Log(GetType(), string.Format("load {0}: {1}", name, www.text));
            changeValue(www.text);
            // Storing the date last means a download that fails anywhere above leaves the old
            // date, so the next run tries again.
            if (lastModified != null) cache[getLastModifiedCacheName()] = lastModified;
            loadCallback(true);
        }

        /// <summary>
        /// Returns null instead of throwing when the text is not a date.
        /// </summary>
        private static DateTime? tryParseDate(string dateString)
        {
            DateTime newModifiedDate;
            return DateTime.TryParse(dateString, CultureInfo.InvariantCulture, DateTimeStyles.AssumeUniversal, out newModifiedDate)
                ? (DateTime?)newModifiedDate
                : null;
        }

        /// <summary>
        /// Key of the companion cache entry that holds the last downloaded Last-Modified header,
        /// e.g. "speed" gives "speed-Last-Modified".
        /// </summary>
        private string getLastModifiedCacheName()
        {
            return name + "-Last-Modified";
        }

        /// <summary>
        /// Converts the source to a string, stores it in the cache (which saves only if it
        /// differs), and only then notifies subscribers, so handlers see the cached value already
        /// updated.
        /// </summary>
        private void changeValue(object source)
        {
            value = (string)Convert.ChangeType(source, typeof(string));
            DebugController.Log(GetType(), string.Format("{0} change value to \n{1}", name, value));

            cache[name] = value;
            if (valueChanged != null)
            {
                valueChanged();
            }
        }
    }
}
