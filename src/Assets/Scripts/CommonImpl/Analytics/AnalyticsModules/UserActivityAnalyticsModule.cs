/*
 * Tracks user activity. UI clicks become single id-only events. Sessions and mini-sessions are
 * counted in a persisted UserActivityAnalyticsConfig. Each session or mini-session start loads the
 * config, rolls the day over when the calendar date has changed, bumps its counters and saves. On
 * a day change the previous day's totals are sent and reset. Session close sends the mini-session
 * count for the session and then resets it to zero. Because every handler loads and saves the
 * config itself, the counts survive restarts as long as ConfigManager keeps the file.
 */
using Assets.ArgoFramework.Scripts.Core.Configuration;
using Assets.ArgoFramework.Scripts.Core.Singletons;
using Assets.Scripts.CommonImpl.Ads;
using Assets.Scripts.CommonImpl.VarServers.Types;
using Assets.Scripts.Scenes.Gifts;
using Assets.Scripts.Scenes.Levels;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Assets.Scripts.CommonImpl.Analytics.AnalyticsModules
{
    public class UserActivityAnalyticsModule :
        AnalyticsModule<UserActivityAnalyticsModule, UserActivityAnalyticsGameEvent>
    {
        /// <summary>
        /// Name under which ConfigManager stores and loads the counters.
        /// </summary>
        public static readonly string UserActivityAnalyticsConfig = "UserActivityAnalyticsConfig";

        public UserActivityAnalyticsModule()
        {
            this.relativeVars = new Dictionary<CreepArgoVarType, ArgoFramework.Scripts.Core.VarServers.Vars.IVar>()
            {
                { CreepArgoVarType.LevelSettings, SettingsSingleton<LevelSettings, LevelSettings.Path>.Instance.Var },
                { CreepArgoVarType.GiftSettings, SettingsSingleton<GiftSettings, GiftSettings.Path>.Instance.Var },
                { CreepArgoVarType.AdsSelectionStrategy, AdsSelectionStrategy.Var },
                { CreepArgoVarType.ShowingAdsStragyInterstitialVar, ShowingAdsStragy.InterstitialVar },
                { CreepArgoVarType.ShowingAdsStragyBannerVar, ShowingAdsStragy.BannerVar }
            };

            this.eventsHandlers = new Dictionary<UserActivityAnalyticsGameEvent, Action<object>>()
            {
                { UserActivityAnalyticsGameEvent.RateItClick, onRateItClick },
                { UserActivityAnalyticsGameEvent.GiftNotificationsClick, onGiftNotificationsClick },
                { UserActivityAnalyticsGameEvent.InviteSmsClick, onInviteSmsClick },
                { UserActivityAnalyticsGameEvent.InviteFacebookClick, onInviteFacebookClick },
                { UserActivityAnalyticsGameEvent.ShareClick, onShareClick },
                { UserActivityAnalyticsGameEvent.VideoAddResurrectionClick, onVideoAddResurrectionClick },
                { UserActivityAnalyticsGameEvent.VideoAddMoreBoostersClick, onVideoAddMoreBoostersClick },
                { UserActivityAnalyticsGameEvent.OnStartSession, onSessionStart },
                { UserActivityAnalyticsGameEvent.OnCloseSession, onSessionClose },
                { UserActivityAnalyticsGameEvent.MiniSessionStart, onMiniSessionStart },
            };
        }
        #region Event handlers

        private void onSessionStart(object arg)
        {
            // If nothing is stored yet, a new config with the current date and zero counters is
            // used. The day check runs before the increment, so the first session of a new day
            // counts toward that day and not the previous one.
            var config = ConfigManager.LoadConfig<UserActivityAnalyticsConfig>(UserActivityAnalyticsConfig) ?? new UserActivityAnalyticsConfig();
            processPerDayEvents(config);

            config.SessionsPerDay += 1;
            ConfigManager.SaveConfig(UserActivityAnalyticsConfig, config);
        }

        private void onMiniSessionStart(object arg)
        {
            var config = ConfigManager.LoadConfig<UserActivityAnalyticsConfig>(UserActivityAnalyticsConfig) ?? new UserActivityAnalyticsConfig();
            processPerDayEvents(config);

            // A mini-session adds to both the day total and the current session total; only
            // onSessionClose clears the session total.
            config.MiniSessionsPerDay += 1;
            config.MiniSessionsPerSession += 1;
            ConfigManager.SaveConfig(UserActivityAnalyticsConfig, config);
        }

        private void onSessionClose(object arg)
        {
            var config = ConfigManager.LoadConfig<UserActivityAnalyticsConfig>(UserActivityAnalyticsConfig) ?? new UserActivityAnalyticsConfig();

            // The count is sent before the reset at the next step, so it covers all mini-sessions
            // since the last close.
            sendAnalyticsEvent(string.Format("{0}:{1}",
                AnalyticsConstants.EventType_MinisessionsPerSession,
                RelativeVarEventKey),
                config.MiniSessionsPerSession
                );

            config.MiniSessionsPerSession = 0;
            ConfigManager.SaveConfig(UserActivityAnalyticsConfig, config);
        }

        private void onRateItClick(object arg)
        {
            // The click handlers send the id alone with no value; their ids differ only in the
            // prefix.
            sendAnalyticsEvent(string.Format("{0}:{1}",
                AnalyticsConstants.EventType_UIClick_RateIt,
                RelativeVarEventKey)
                );
        }

        private void onGiftNotificationsClick(object arg)
        {
            sendAnalyticsEvent(string.Format("{0}:{1}",
                AnalyticsConstants.EventType_UIClick_GiftNotifications,
                RelativeVarEventKey)
                );
        }

        private void onInviteSmsClick(object arg)
        {
            sendAnalyticsEvent(string.Format("{0}:{1}",
                AnalyticsConstants.EventType_UIClick_InviteSms,
                RelativeVarEventKey)
                );
        }

        private void onInviteFacebookClick(object arg)
        {
            sendAnalyticsEvent(string.Format("{0}:{1}",
                AnalyticsConstants.EventType_UIClick_InviteFacebook,
                RelativeVarEventKey)
                );
        }

        private void onShareClick(object arg)
        {
            sendAnalyticsEvent(string.Format("{0}:{1}",
                AnalyticsConstants.EventType_UIClick_Share,
                RelativeVarEventKey)
                );
        }

        private void onVideoAddResurrectionClick(object arg)
        {
            sendAnalyticsEvent(string.Format("{0}:{1}",
                AnalyticsConstants.EventType_UIClick_VideoAddResurrection,
                RelativeVarEventKey)
                );
        }

        private void onVideoAddMoreBoostersClick(object arg)
        {
            sendAnalyticsEvent(string.Format("{0}:{1}",
                AnalyticsConstants.EventType_UIClick_VideoAddMoreBoosters,
                RelativeVarEventKey)
                );
        }
        #endregion

        private void processPerDayEvents(UserActivityAnalyticsConfig config)
        {
            var PreviosSessionDate = config.AnalitycsDay;
            // Only the calendar dates are compared, so 23:50 on one day and 00:10 on the next
            // count as a new day, while any two times on the same date do not.
            if (PreviosSessionDate.Date != DateTime.Now.Date)
            {
                // Unlike the other events, the total is put into the id and not
                // RelativeVarEventKey, and it is also sent as the value. Four sessions yesterday
                // gives id "<prefix>:4" with value 4.
                sendAnalyticsEvent(string.Format("{0}:{1}",
                    AnalyticsConstants.EventType_SessionsPerDay, config.SessionsPerDay),
                    config.SessionsPerDay);

                sendAnalyticsEvent(string.Format("{0}:{1}",
                    AnalyticsConstants.EventType_MinisessionsPerDay, config.MiniSessionsPerDay),
                    config.MiniSessionsPerDay);

                // The reset is saved here, and the caller saves again after its own increment, so
                // the new day's first count is stored on top of the cleared totals.
                config.SessionsPerDay = 0;
                config.MiniSessionsPerDay = 0;
                config.AnalitycsDay = DateTime.Now;
                ConfigManager.SaveConfig(UserActivityAnalyticsConfig, config);
            }
        }
    }
}
