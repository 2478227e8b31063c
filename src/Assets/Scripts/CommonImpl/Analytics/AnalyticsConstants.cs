/*
 * Holds the event-id prefixes the analytics modules put at the start of each event string, grouped
 * into the engagement funnel, the complexity funnel and user activity. Modules join a prefix with
 * further colon-separated parts through string.Format, so each prefix stays the first segment of
 * the id.
 */
using UnityEngine;

namespace Assets.Scripts.CommonImpl.Analytics
{
    public static class AnalyticsConstants
    {
        // engagement funnel
        public static readonly string EventType_FirstAppLaunch = "fl";
        public static readonly string EventType_FirstPlayButonClick = "fp";
        public static readonly string EventType_TeachingComplite = "tc";
        /// <summary>
        /// A format template with one placeholder, so it has to go through string.Format with an
        /// argument before being sent.
        /// </summary>
        public static readonly string EventType_MiniMissionStart = "m{0}";

        // complexity funnel
        public static readonly string EventType_StarsRecord_BoostersCount = "sr_b";
        public static readonly string EventType_StarsRecord_GamesCount = "sr_g";
        public static readonly string EventType_BuyBooster_Game = "bb_g";
        public static readonly string EventType_BuyBooster_NonGame = "bb_ng";
        public static readonly string EventType_GameOver = "go";

        // user activity
        public static readonly string EventType_UIClick_RateIt = "uc_r";
        public static readonly string EventType_UIClick_GiftNotifications = "uc_n";
        public static readonly string EventType_UIClick_InviteSms = "uc_is";
        public static readonly string EventType_UIClick_InviteFacebook = "uc_if";
        public static readonly string EventType_UIClick_Share = "uc_s";
        public static readonly string EventType_UIClick_VideoAddResurrection = "uc_vr";
        public static readonly string EventType_UIClick_VideoAddMoreBoosters = "uc_vb";

        /// <summary>
        /// These three prefixes carry counters kept in UserActivityAnalyticsConfig; the per-day
        /// ones are sent when the calendar day changes, the per-session one when a session closes.
        /// </summary>
        public static readonly string EventType_SessionsPerDay = "ds";
        public static readonly string EventType_MinisessionsPerDay = "dms";
        public static readonly string EventType_MinisessionsPerSession = "sms";
    }

}
