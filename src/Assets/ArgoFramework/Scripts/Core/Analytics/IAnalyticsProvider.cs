/*
 * Contract for an analytics backend that sends named events and purchase events and reports its
 * own AnalyticsType.
 */
using Assets.ArgoFramework.Scripts.Core.SyncCodes;

namespace Assets.ArgoFramework.Scripts.Core.Analytics
{

    public interface IAnalyticsProvider : global::ArgoFramework.ILogContext
    {		

		AnalyticsType AnalyticsType { get; }

        /// <summary>
        /// The value is nullable, so an event can be sent with no number attached.
        /// </summary>
        void SendEvent(string id, float? value);
        void SendPurcaseEvent(string currency, float value, string itemType, string itemID, string cartType);

    }

}//Assets.ArgoFramework.Scripts.Core.Analytics
