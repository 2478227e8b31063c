using Assets.ArgoFramework.Scripts.Core.Configuration;
using Assets.ArgoFramework.Scripts.Core.Configuration.DictionarySerialization;
using Assets.ArgoFramework.Scripts.Core.Configuration.DictionarySerialization.Fields;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Assets.Scripts.CommonImpl.Analytics.AnalyticsModules
{
    /// <summary>
    /// Per-day counters that persist between launches. MiniSessionsPerSession is not one of the
    /// dictionary fields, so it never goes through the serialized fields.
    /// </summary>
    public class UserActivityAnalyticsConfig : SerializableDicObject<UserActivityAnalyticsConfigKeys>
    {
        public UserActivityAnalyticsConfig() : 
            base (new List <IDicField<UserActivityAnalyticsConfigKeys>>()
            {
                new SimpleDicField<long, UserActivityAnalyticsConfigKeys>(UserActivityAnalyticsConfigKeys.AnalitycsDay, DateTime.Now.Ticks),
                new SimpleDicField<long, UserActivityAnalyticsConfigKeys>(UserActivityAnalyticsConfigKeys.SessionsPerDay, 0L),
                new SimpleDicField<long, UserActivityAnalyticsConfigKeys>(UserActivityAnalyticsConfigKeys.MiniSessionsPerDay, 0L)
            })
        {
            this.MiniSessionsPerSession = 0;
        }

        public DateTime AnalitycsDay
        {
            // Values are stored as raw ticks and turned back into a DateTime here.
            get { return new DateTime((long)this[UserActivityAnalyticsConfigKeys.AnalitycsDay]); }
            set { this[UserActivityAnalyticsConfigKeys.AnalitycsDay] = value.Ticks; }
        }

        public long SessionsPerDay
        {
            get { return (long)this[UserActivityAnalyticsConfigKeys.SessionsPerDay]; }
            set { this[UserActivityAnalyticsConfigKeys.SessionsPerDay] = value; }
        }

        public long MiniSessionsPerDay
        {
            get { return (long)this[UserActivityAnalyticsConfigKeys.MiniSessionsPerDay]; }
            set { this[UserActivityAnalyticsConfigKeys.MiniSessionsPerDay] = value; }
        }

        /// <summary>
        /// Plain property: the next LoadConfig builds it fresh at 0 unless ConfigManager restores
        /// it some other way.
        /// </summary>
        public long MiniSessionsPerSession { get; set; }
    }

}
