/*
 * Base for analytics modules that turn game events into analytics calls but hold them until remote
 * vars have loaded. ProcessEvent queues an event while vars are loading. After OnAllVarsLoaded
 * sets the loaded flag, ProcessEvent dispatches through the eventsHandlers map that subclasses
 * fill. OnAllVarsLoaded first runs the subclass hook, then sets the flag and replays the queue in
 * arrival order. Subclasses also fill relativeVars; the first var whose value name differs from
 * ArgoVar.VALUE_NAME counts as the tested var and is folded into event keys. Each concrete module
 * is reached through a lazily created static Instance.
 */
namespace Assets.Scripts.CommonImpl.Analytics.AnalyticsModules
{
    using System.Collections.Generic;

    using ArgoFramework;
    using ArgoFramework.Scripts.Core.Analytics;
    using ArgoFramework.Scripts.Core.Helpers;
    using Assets.ArgoFramework.Scripts.Core.VarServers.Vars;

    using Assets.Extensions.Argo.ArgoVarServer.VarServerProvider;

    using Assets.ArgoFramework.Scripts.Core.Singletons;
    using Assets.Scripts.CommonImpl.VarServers.Types;

    using UnityEngine;
    using DebugController = global::ArgoFramework.DebugController;

    /// <summary>
    /// One event that arrived before vars were loaded, kept with its context so OnAllVarsLoaded can
    /// replay it.
    /// </summary>
    public class UnprocessedAnalyticsEvent<EventT> where EventT: struct 
    {
        public UnprocessedAnalyticsEvent(EventT eventType, object eventContext)
        {
            EventType = eventType;
            EventContext = eventContext;
        }

        public EventT EventType { get; private set; }
        public object EventContext { get; private set; }
    }

    /// <summary>
    /// T is the concrete subclass itself, so Instance is typed as that subclass and created with
    /// new T().
    /// </summary>
    public abstract class AnalyticsModule<T, EventT> : IAnalyticsModule where T : AnalyticsModule<T, EventT>, new() where EventT: struct 
    {
        /// <summary>
        /// Static fields are per closed generic type, so each subclass keeps its own instance.
        /// </summary>
        private static T instance;

        private bool varsLoaded = false;

        /// <summary>
        /// Filled by subclasses. ProcessEvent indexes it directly, so an event type without an
        /// entry throws KeyNotFoundException.
        /// </summary>
        protected Dictionary<EventT, System.Action<object>> eventsHandlers;

        /// <summary>
        /// When more than one var differs from the default value name, findTestVar returns
        /// whichever the dictionary enumerates first.
        /// </summary>
        protected Dictionary<CreepArgoVarType, IVar> relativeVars = new Dictionary<CreepArgoVarType, IVar>();
        private List<UnprocessedAnalyticsEvent<EventT>> unprocessedEvents = new List<UnprocessedAnalyticsEvent<EventT>>();

        protected AnalyticsModule()
        {
        }

        public static T Instance
        {
            get
            {
                if (instance != null)
                    return instance;

                instance = new T();
                return instance;
            }
        }

        /// <summary>
        /// Builds type_bundleVersion_geo_valueName. For example, a tested var with int value 2,
        /// bundle "1.4", geo "US" and value name "B" gives "2_1.4_US_B". It returns "_" when there
        /// is no tested var or its geo or value name is null or empty.
        /// </summary>
        protected string RelativeVarEventKey
        {
            get
            {
                CreepArgoVarType currentBacsicVarType = findTestVar();

                // The var type is written as its integer value, not its enum name.
                var varTypeName = currentBacsicVarType != CreepArgoVarType.Undefined ? (int) currentBacsicVarType + "" : null;
                var varGeoName  = currentBacsicVarType != CreepArgoVarType.Undefined ? relativeVars[currentBacsicVarType].ValueGeo : null;
                var varValueName = currentBacsicVarType != CreepArgoVarType.Undefined ? relativeVars[currentBacsicVarType].ValueName : null;

                if (!string.IsNullOrEmpty(varTypeName) && !string.IsNullOrEmpty(varGeoName) && !string.IsNullOrEmpty(varValueName))
                {
                    var bundleVersion = SettingsSingleton<ArgoFramework.Scripts.Core.PlatformConfigurations.PlatformSettings, ArgoFramework.Scripts.Core.PlatformConfigurations.PlatformSettings.PathSettings>.Instance.BundleVersion;
                    return string.Format("{0}_{1}_{2}_{3}", varTypeName, bundleVersion, varGeoName, varValueName);
                }

                return "_";
            }
        } 

        public bool VarsLoaded
        {
            get
            {
                return this.varsLoaded;
            }
        }

        /// <summary>
        /// When a subclass returns true, events arriving after vars load are logged with "- LOCK"
        /// and dropped, not queued.
        /// </summary>
        protected virtual bool EventsProcessLock
        {
            get
            {
                return false;
            }
        }

        public void OnAllVarsLoaded()
        {
            DebugController.Log(string.Format("AnalyticsModule<{0}><{1}>.OnAllVarsLoaded()", typeof(T).Name, typeof(EventT).Name));

            // The hook runs before varsLoaded is set, so any ProcessEvent it triggers is still
            // queued and then replayed below.
            this.onBeforeAllVarsLoadProcess();

            varsLoaded = true;

            // Replay goes through ProcessEvent with varsLoaded already true, so the lock check
            // applies to queued events as well; the list is cleared only after the loop finishes.
            if (!ListHelper.IsEmpty(unprocessedEvents))
            {
                foreach (UnprocessedAnalyticsEvent<EventT> unprocessedEvent in unprocessedEvents)
                    this.ProcessEvent(unprocessedEvent.EventType, unprocessedEvent.EventContext);
                unprocessedEvents.Clear();
            }
        }

        public void ProcessEvent(EventT eventType, object context = null)
        {
            if (varsLoaded)
            {
                DebugController.Log(string.Format("AnalyticsModule<{0}><{1}>.ProcessEvent() {2} : gameEvent = {3}", typeof (T).Name, typeof(EventT).Name, !EventsProcessLock ? string.Empty : "- LOCK", eventType));
                if (!EventsProcessLock)
                    this.eventsHandlers[eventType].Invoke(context);
            }
            else
            {
                DebugController.Log(string.Format("AnalyticsModule<{0}><{1}>.ProcessEvent() add to unprocessed events : gameEvent = {2}", typeof(T).Name, typeof(EventT).Name, eventType));
                this.unprocessedEvents.Add(new UnprocessedAnalyticsEvent<EventT>(eventType, context));
            }
        }

        protected virtual void onBeforeAllVarsLoadProcess()
        {

        }

        protected void sendAnalyticsEvent(string eventId, float? eventValue = null)
        {
            // Only non-debug builds send to GameAnalytics; debug builds just log, and the log's
            // third value shows whether the event was sent.
            if (!Debug.isDebugBuild)
                Singleton<AnalyticsManager>.Instance.SendEvent(eventId, eventValue, new AnalyticsType[] { AnalyticsType.GameAnalytics });

            DebugController.Log(string.Format("AnalyticsModule<{0}><{1}>.sendAnalyticsEvent({2}): eventId = {3}, eventValue = {4}", typeof(T).Name, typeof(EventT).Name, !Debug.isDebugBuild, eventId, eventValue));
        }

        /// <summary>
        /// Returns the first var whose ValueName differs from ArgoVar.VALUE_NAME, or Undefined when
        /// every var holds it or the map is empty.
        /// </summary>
        protected CreepArgoVarType findTestVar()
        {
            foreach (KeyValuePair<CreepArgoVarType, IVar> kvPair in relativeVars)
            {
                if (ArgoVar.VALUE_NAME != kvPair.Value.ValueName)
                    return kvPair.Key;
            }
            return CreepArgoVarType.Undefined;
        }
    }
}
