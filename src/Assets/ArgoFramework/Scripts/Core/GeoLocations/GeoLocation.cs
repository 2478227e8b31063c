using System.Collections;
using System.Globalization;

namespace Assets.ArgoFramework.Scripts.Core.GeoLocations
{
    /// <summary>
    /// The player's country, taken from the device's region settings (no network lookup); empty
    /// when the region is not a known country.
    /// </summary>
    public static class GeoLocation
    {
        private static string countryCode;

        public static string CountryCode
        {
            get { return countryCode ?? (countryCode = find()); }
        }

        /// <summary>
        /// Yieldable from a coroutine; CountryCode is set when it ends.
        /// </summary>
        public static IEnumerator Initialize()
        {
            countryCode = countryCode ?? find();
            yield break;
        }

        private static string find()
        {
            var code = RegionInfo.CurrentRegion.TwoLetterISORegionName;
            return CountryCodeHelper.IsValidCountryCode(code) ? code.ToUpper() : string.Empty;
        }
    }
}
