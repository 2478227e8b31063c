/*
 * Creates Unity WWW requests after uniqueUrl appends the current UTC tick count as a ticks query
 * parameter, so each call yields a distinct URL, and logs the result.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Assets.ArgoFramework.Scripts.Core.Helpers
{
    public class WWWHelper : global::ArgoFramework.ILogContext
    {
        public static WWW CreateWWW(string url) {
            return new WWW(uniqueUrl(url));
        }

        public static WWW CreateWWW(string url, WWWForm form) {
            return new WWW(uniqueUrl(url), form);
        }

        public static WWW CreateWWW(string url, byte[] postData) {
            return new WWW(uniqueUrl(url), postData);
        }

        public static WWW CreateWWW(string url, byte[] postData, Dictionary<string, string> headers) {
            return new WWW(uniqueUrl(url), postData, headers);
        }

        private static string uniqueUrl(string url) {
            // An existing ticks parameter is kept as is. Otherwise the separator depends on an
            // existing query: a/b becomes a/b?ticks=N, and a/b?x=1 becomes a/b?x=1&ticks=N.
            string result = !url.Contains("&ticks=") && !url.Contains("?ticks=")
                ? string.Format("{0}{1}ticks={2}", url, !url.Contains("?") ? "?" : "&", DateTime.UtcNow.Ticks)
                : url;

            global::ArgoFramework.DebugController.Log<WWWHelper>("create www: " + result, null);

            return result;
        }
    }
}
