/*
 * Loads three lists of country codes from system JSON configs once, in the static constructor, and
 * answers membership checks against them. A config that loads as null becomes an empty list, so
 * checks against it return false rather than throwing. Lookups upper-case the input before an
 * exact match, so they succeed only if the stored codes are upper-case.
 */
using System.Collections.Generic;
using System.Linq;
using Assets.ArgoFramework.Scripts.Core.Configuration;
using Assets.ArgoFramework.Scripts.Core.Helpers;

namespace Assets.ArgoFramework.Scripts.Core.GeoLocations
{
    public static class CountryCodeHelper
    {
        private const string iosConfigPath = "CountryCodes/IOS.json";
        private const string googlePlayConfigPath = "CountryCodes/GooglePlay.json";
        private const string allConfigPath = "CountryCodes/All.json";

        private static List<string> cultureCodes;
        private static List<string> iosCodes;
        private static List<string> googlePlayCodes;

        /// <summary>
        /// One ConfigInfo is reused for all three loads, with only Path changed between them, so
        /// each Load call must finish before Path is reassigned.
        /// </summary>
        private static readonly ConfigInfo config; 

        static CountryCodeHelper()
        {
            config = new ConfigInfo
            {
                Format = "json",
                IsSystem = true,
                ObjectType = typeof (List<string>)
            };

            config.Path = iosConfigPath;
            object obj = ConfigManager.Load(config);
            // The loader yields an untyped List<object>, which is converted to strings here.
            iosCodes = obj == null ? new List<string>() : ((List<object>) obj).ToStringsList();

            config.Path = googlePlayConfigPath;
            obj = ConfigManager.Load(config);
            googlePlayCodes = obj == null ? new List<string>() : ((List<object>)obj).ToStringsList();

            config.Path = allConfigPath;
            obj = ConfigManager.Load(config);
            cultureCodes = obj == null ? new List<string>() : ((List<object>)obj).ToStringsList();
        }

        /// <summary>
        /// Check appropriate of code to 2-character region code in ISO 3166-1: http://en.wikipedia.org/wiki/ISO_3166-1
        /// </summary>
        /// <param name="countryCode">Code to check</param>
        public static bool IsValidCountryCode(string countryCode)
        {
            // The length check rejects a value like "USA" before the lookup, while "us" passes and
            // is matched as "US".
            if (string.IsNullOrEmpty(countryCode) || countryCode.Length != 2)
            {
                return false;
            }
            return cultureCodes.Contains(countryCode.ToUpper());
        }

        /// <summary>
        /// Check that app can be available on google play in country with specified code.
        /// </summary>
        public static bool IsAvailableOnPlatform(string countryCode)
        {
            // Unlike IsValidCountryCode, this has no null or length check, so a null code throws
            // in ToUpper.
            return googlePlayCodes.Contains(countryCode.ToUpper());
        }
    }
}
