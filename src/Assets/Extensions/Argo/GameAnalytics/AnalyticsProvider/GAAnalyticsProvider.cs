/*
 * Analytics provider that forwards events to the GameAnalytics SDK, which is set up once in the
 * constructor.
 */
using Assets.ArgoFramework.Scripts.Core.Analytics;

namespace Assets.Extensions.Argo.GameAnalytics.AnalyticsProvider
{
    /// <summary>
    /// Adds no members to the shared analytics settings.
    /// </summary>
    public interface IGAAnalyticsSettings : IAnalyticsSettings
    {
    }

    /// <summary>
    /// GameAnalytics: events become design events, purchases business events (amount in cents).
    /// Settings.Enable switches the SDK's info log.
    /// </summary>
    public class GAAnalyticsProvider : AnalyticsProvider<IGAAnalyticsSettings>
    {
        public GAAnalyticsProvider(IGAAnalyticsSettings settings) : base(settings, AnalyticsType.GameAnalytics)
        {
            GameAnalyticsSDK.GameAnalytics.SetEnabledInfoLog(settings.Enable);
            GameAnalyticsSDK.GameAnalytics.Initialize();
        }

        public override void SendEvent(string id, float? value)
        {
            // Without a value, the design event is sent with no amount.
            if (value.HasValue)
                GameAnalyticsSDK.GameAnalytics.NewDesignEvent(id, value.Value);
            else
                GameAnalyticsSDK.GameAnalytics.NewDesignEvent(id);
        }

        public override void SendPurcaseEvent(string currency, float value, string itemType, string itemID, string cartType)
        {
            // The amount is rounded to whole cents with the default banker's rounding: 4.99
            // becomes 499, and 0.125 gives 12.5, which rounds to 12.
            GameAnalyticsSDK.GameAnalytics.NewBusinessEvent(currency, (int)System.Math.Round(value * 100), itemType, itemID, cartType);
        }
    }
}
