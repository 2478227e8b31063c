/*
 * Persisted state of the engagement funnel: whether tracking is on, the first-start marker and
 * date, one-shot flags for the first play click and finished teaching, the tested var recorded at
 * first start, and a mini-session counter. Values live in the key-value store of the
 * SerializableDicObject base. Each property casts the stored object back to the type declared in
 * the constructor, so stored values must keep those types.
 */
namespace Assets.Scripts.CommonImpl.Analytics.AnalyticsModules
{
    using System;
    using System.Collections.Generic;

    using ArgoFramework.Scripts.Core.Configuration.DictionarySerialization;
    using ArgoFramework.Scripts.Core.Configuration.DictionarySerialization.Fields;
    using Assets.Scripts.CommonImpl.VarServers.Types;

    public class EngagementFunnelAnalyticsConfig : SerializableDicObject<EngagementFunnelAnalyticsConfigKeys>
    {
        /// <summary>
        /// Defaults for a fresh config: tracking on, FirstStart true, the start date set to the
        /// moment of construction, both flags false, tested var 0, value name null and counter 0.
        /// </summary>
        public EngagementFunnelAnalyticsConfig() : base(new List<IDicField<EngagementFunnelAnalyticsConfigKeys>>()
        {
             new SimpleDicField<bool, EngagementFunnelAnalyticsConfigKeys>(EngagementFunnelAnalyticsConfigKeys.Enable, true),    
             new SimpleDicField<bool, EngagementFunnelAnalyticsConfigKeys>(EngagementFunnelAnalyticsConfigKeys.FirstStart, true),    
             new SimpleDicField<long, EngagementFunnelAnalyticsConfigKeys>(EngagementFunnelAnalyticsConfigKeys.FirstStartDate, DateTime.Now.Ticks),

             new SimpleDicField<bool, EngagementFunnelAnalyticsConfigKeys>(EngagementFunnelAnalyticsConfigKeys.PlayButtonClicked, false),
             new SimpleDicField<bool, EngagementFunnelAnalyticsConfigKeys>(EngagementFunnelAnalyticsConfigKeys.TeachingComplete, false),
             new SimpleDicField<int, EngagementFunnelAnalyticsConfigKeys>(EngagementFunnelAnalyticsConfigKeys.TestedVar, 0),    
             new SimpleDicField<string, EngagementFunnelAnalyticsConfigKeys>(EngagementFunnelAnalyticsConfigKeys.TestedVarValueName, null),

             new SimpleDicField<long, EngagementFunnelAnalyticsConfigKeys>(EngagementFunnelAnalyticsConfigKeys.MiniSessionIndex, 0L),
        })
        { }

        public bool Enable
        {
            get { return (bool)this[EngagementFunnelAnalyticsConfigKeys.Enable]; }
            set { this[EngagementFunnelAnalyticsConfigKeys.Enable] = value; }
        }

        public bool FirstStart
        {
            get { return (bool)this[EngagementFunnelAnalyticsConfigKeys.FirstStart]; }
            set { this[EngagementFunnelAnalyticsConfigKeys.FirstStart] = value; }
        }

        public DateTime FirstStartDate
        {
            // The date is stored as a long tick count and rebuilt here; only Ticks is kept, so the
            // DateTimeKind of the assigned value is lost.
            get { return new DateTime((long) this[EngagementFunnelAnalyticsConfigKeys.FirstStartDate]); }
            set { this[EngagementFunnelAnalyticsConfigKeys.FirstStartDate] = value.Ticks; }
        }

        public int GameDaysCount
        {
            // Whole days since first start, truncated: 36 hours after first start gives 1. A
            // first-start date later than now gives zero or a negative count.
            get { return (DateTime.Now - this.FirstStartDate).Days; }
        }

        public bool PlayButtonClicked
        {
            get { return (bool)this[EngagementFunnelAnalyticsConfigKeys.PlayButtonClicked]; }
            set { this[EngagementFunnelAnalyticsConfigKeys.PlayButtonClicked] = value; }
        }

        public bool TeachingComplete
        {
            get { return (bool)this[EngagementFunnelAnalyticsConfigKeys.TeachingComplete]; }
            set { this[EngagementFunnelAnalyticsConfigKeys.TeachingComplete] = value; }
        }

        public CreepArgoVarType TestedVar
        {
            // Stored as an int and cast back without a range check, so a number with no enum
            // member still yields a value. The default 0 maps to whichever member has value 0.
            get { return (CreepArgoVarType)(int)this[EngagementFunnelAnalyticsConfigKeys.TestedVar]; }
            set { this[EngagementFunnelAnalyticsConfigKeys.TestedVar] = (int)value; }
        }

        public string TestedVarValueName
        {
            get { return (string)this[EngagementFunnelAnalyticsConfigKeys.TestedVarValueName]; }
            set { this[EngagementFunnelAnalyticsConfigKeys.TestedVarValueName] = value; }
        }

        /// <summary>
        /// Counts mini sessions since first start; the module increments it before checking its
        /// reporting thresholds.
        /// </summary>
        public long MiniSessionIndex
        {
            get { return (long)this[EngagementFunnelAnalyticsConfigKeys.MiniSessionIndex]; }
            set { this[EngagementFunnelAnalyticsConfigKeys.MiniSessionIndex] = value; }
        }
    }
}
