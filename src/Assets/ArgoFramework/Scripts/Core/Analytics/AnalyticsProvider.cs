/*
 * Abstract analytics provider. It keeps the settings and AnalyticsType given to its constructor,
 * and the subclass implements how plain events and purchase events are sent.
 */
using ArgoFramework;

namespace Assets.ArgoFramework.Scripts.Core.Analytics
{
    public abstract class AnalyticsProvider<TSettings> : IAnalyticsProvider, ILogContext
        where TSettings : IAnalyticsSettings
    {
        protected AnalyticsProvider(TSettings settings, AnalyticsType type)
        {
            AnalyticsType = type;
            Settings = settings;
        }

        public AnalyticsType AnalyticsType { get; private set; }
        public TSettings Settings { get; private set; }

        public abstract void SendEvent(string id, float? value);

        public abstract void SendPurcaseEvent(string currency, float value, string itemType, string itemID,
                                              string cartType);
    }
}
