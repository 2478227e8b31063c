// Stand-in for the GameAnalytics Unity SDK (GameAnalyticsSDK): keeps the events it was sent, for tests to read.
using System.Collections.Generic;
using System.Globalization;

namespace GameAnalyticsSDK
{
    public static class GameAnalytics
    {
        /// <summary>Test hook: the events sent, as "design:id[:value]" or "business:currency:amount:itemType:itemId:cartType".</summary>
        public static readonly List<string> Events = new List<string>();

        public static void Initialize() { }

        public static void SetEnabledInfoLog(bool enabled) { }

        public static void NewDesignEvent(string eventName) { Events.Add("design:" + eventName); }

        public static void NewDesignEvent(string eventName, float eventValue)
        {
            Events.Add("design:" + eventName + ":" + eventValue.ToString(CultureInfo.InvariantCulture));
        }

        public static void NewBusinessEvent(string currency, int amount, string itemType, string itemId, string cartType)
        {
            Events.Add(string.Join(":", "business", currency, amount, itemType, itemId, cartType));
        }
    }
}
