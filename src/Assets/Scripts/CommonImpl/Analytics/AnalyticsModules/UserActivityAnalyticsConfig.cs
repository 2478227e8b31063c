/*
 * Stores the user-activity counters as a keyed, serializable dictionary object that ConfigManager
 * saves and loads between launches. Typed properties wrap the raw dictionary entries: the
 * analytics day is kept as DateTime ticks, and the three counters as longs.
 * UserActivityAnalyticsModule loads the object, changes the counters and saves it back.
 */
using Assets.ArgoFramework.Scripts.Core.Configuration;
using Assets.ArgoFramework.Scripts.Core.Configuration.DictionarySerialization;
using Assets.ArgoFramework.Scripts.Core.Configuration.DictionarySerialization.Fields;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Assets.Scripts.CommonImpl.Analytics.AnalyticsModules
{
    /// <summary>
    /// Per-day counters and the current session's mini-session count, persisted between launches.
    /// </summary>
    public class UserActivityAnalyticsConfig : SerializableDicObject<UserActivityAnalyticsConfigKeys>
    {
        /// <summary>
        /// Fresh defaults: the analytics day is the moment of construction, and all counters start
        /// at zero.
        /// </summary>
        public UserActivityAnalyticsConfig() : 
            base (new List <IDicField<UserActivityAnalyticsConfigKeys>>()
            {
                new SimpleDicField<long, UserActivityAnalyticsConfigKeys>(UserActivityAnalyticsConfigKeys.AnalitycsDay, DateTime.Now.Ticks),
                new SimpleDicField<long, UserActivityAnalyticsConfigKeys>(UserActivityAnalyticsConfigKeys.SessionsPerDay, 0L),
                new SimpleDicField<long, UserActivityAnalyticsConfigKeys>(UserActivityAnalyticsConfigKeys.MiniSessionsPerDay, 0L),
                new SimpleDicField<long, UserActivityAnalyticsConfigKeys>(UserActivityAnalyticsConfigKeys.MiniSessionsPerSession, 0L)
            })
        {
            this.MiniSessionsPerSession = 0;
        }

        public DateTime AnalitycsDay
        {
            // Ticks round-trip the date and time, but the rebuilt DateTime has Unspecified kind,
            // whatever kind was stored.
            get { return new DateTime((long)this[UserActivityAnalyticsConfigKeys.AnalitycsDay]); }
            set { this[UserActivityAnalyticsConfigKeys.AnalitycsDay] = value.Ticks; }
        }

        public long SessionsPerDay
        {
            // The unboxing casts need the stored entry to be a boxed long; an entry that is a
            // boxed int would throw here.
            get { return (long)this[UserActivityAnalyticsConfigKeys.SessionsPerDay]; }
            set { this[UserActivityAnalyticsConfigKeys.SessionsPerDay] = value; }
        }

        public long MiniSessionsPerDay
        {
            get { return (long)this[UserActivityAnalyticsConfigKeys.MiniSessionsPerDay]; }
            set { this[UserActivityAnalyticsConfigKeys.MiniSessionsPerDay] = value; }
        }

        public long MiniSessionsPerSession
        {
            get { return (long)this[UserActivityAnalyticsConfigKeys.MiniSessionsPerSession]; }
            set { this[UserActivityAnalyticsConfigKeys.MiniSessionsPerSession] = value; }
        }
    }

}
