/*
 * Tracks one engagement funnel per install: first launch, first play-button click, tutorial
 * completion and selected mini-session counts, each sent as an analytics event keyed by the
 * current tested var. The OnAppLunch event must be dispatched first, since it loads or creates the
 * config that the other handlers use without a null check. The tested var recorded at first launch
 * is compared with the current one both at launch and when vars load. Any mismatch turns Enable
 * off, which makes EventsProcessLock drop later events. Config changes are saved through
 * ConfigManager.
 */
namespace Assets.Scripts.CommonImpl.Analytics.AnalyticsModules
{
    using System.Collections.Generic;

    using ArgoFramework;
    using ArgoFramework.Scripts.Core.Configuration;
    using ArgoFramework.Scripts.Core.Singletons;
    using ArgoFramework.Scripts.Core.VarServers.Vars;

    using Assets.Scripts.CommonImpl.Ads;
    using Assets.Scripts.Scenes.Gifts;
    using Assets.Scripts.Scenes.Levels;
    using DebugController = global::ArgoFramework.DebugController;

    public class EngagementFunnelAnalyticsModule : AnalyticsModule<EngagementFunnelAnalyticsModule, EngagementFunnelAnalyticsEvent>
    {
        /// <summary>
        /// Storage key for the config. In type positions such as LoadConfig&lt;...&gt;, the same
        /// name still resolves to the config class.
        /// </summary>
        public static readonly string EngagementFunnelAnalyticsConfig = "EngagementFunnelAnalyticsConfig";

        /// <summary>
        /// Null until onAppLunch runs; EventsProcessLock and onBeforeAllVarsLoadProcess treat null
        /// as unlocked and unchecked.
        /// </summary>
        private EngagementFunnelAnalyticsConfig config;

        /// <summary>
        /// Mini-session counts that send an event; other counts are only incremented and saved.
        /// </summary>
        private List<long> miniSessionAnalyticsNumbers = new List<long>() { 1, 2, 3, 4, 5, 10, 20};

        public EngagementFunnelAnalyticsModule()
        {
            // These var objects are read from settings singletons and the ads classes when the
            // instance is constructed, so those singletons are touched on the first Instance
            // access.
            this.relativeVars = new Dictionary<VarServers.Types.CreepArgoVarType, IVar>()
            {
                { VarServers.Types.CreepArgoVarType.LevelSettings, SettingsSingleton<LevelSettings, LevelSettings.Path>.Instance.Var },
                { VarServers.Types.CreepArgoVarType.GiftSettings, SettingsSingleton<GiftSettings, GiftSettings.Path>.Instance.Var },
                { VarServers.Types.CreepArgoVarType.AdsSelectionStrategy, AdsSelectionStrategy.Var },
                { VarServers.Types.CreepArgoVarType.ShowingAdsStragyInterstitialVar, ShowingAdsStragy.InterstitialVar },
                { VarServers.Types.CreepArgoVarType.ShowingAdsStragyBannerVar, ShowingAdsStragy.BannerVar},
            };

            this.eventsHandlers = new Dictionary<EngagementFunnelAnalyticsEvent, System.Action<object>>()
            {
                { EngagementFunnelAnalyticsEvent.OnAppLunch, this.onAppLunch},
                { EngagementFunnelAnalyticsEvent.OnPlayButtonClick, this.onPlayButtonClick},
                { EngagementFunnelAnalyticsEvent.OnTeachingComplite, this.onTeachingComplite},
                { EngagementFunnelAnalyticsEvent.OnStartMiniSession, this.onStartMiniSession}
            };
        }

        protected override bool EventsProcessLock
        {
            get
            {
                // Locks only when a config is loaded and disabled; before onAppLunch nothing is
                // locked.
                return this.config != null && !this.config.Enable;
            }
        }

        /// <summary>
        /// Runs just before queued events are replayed. If onAppLunch has already run, a change in
        /// the tested var or its value name since first start disables tracking before the replay.
        /// If config is still null, nothing is checked here, and a queued onAppLunch does its own
        /// check.
        /// </summary>
        protected override void onBeforeAllVarsLoadProcess()
        {
            if (this.config != null)
            {
                var testVar = this.findTestVar();
                var testVarValueName = testVar != VarServers.Types.CreepArgoVarType.Undefined ? this.relativeVars[testVar].ValueName : null;

                if (config.TestedVar != testVar || config.TestedVarValueName != testVarValueName)
                {
                    DebugController.Log("EngagementFunnelAnalyticsModule.onAllVarsLoaded(): - analitycs state changed !!! ANALYTICS DISABLE !!!");
                    config.Enable = false;
                }
            }
        }

        private void onAppLunch(object isWasGamesBeforeObj)
        {
            // The context must be a boxed bool or the cast throws. True on a first start turns
            // tracking off instead of sending the launch event.
            var isFirstReinstall = (bool)isWasGamesBeforeObj;

            // Falls back to a default config when LoadConfig returns null.
            config = ConfigManager.LoadConfig<EngagementFunnelAnalyticsConfig>(EngagementFunnelAnalyticsConfig) ?? new EngagementFunnelAnalyticsConfig();
            var testVar = this.findTestVar();
            var testVarValueName = testVar != VarServers.Types.CreepArgoVarType.Undefined ? this.relativeVars[testVar].ValueName : null;

            // First start: records the start date and the tested var state so that later launches
            // can detect a change.
            if (config.FirstStart)
            {
                config.FirstStart = false;
                config.FirstStartDate = System.DateTime.Now;

                config.TestedVar = testVar;
                config.TestedVarValueName = testVarValueName;

                DebugController.Log(string.Format("EngagementFunnelAnalyticsModule.onAppLunch() FIRST LOUNCH: testedVar = {0}, testedVarValueName = {1}", testVar, testVarValueName));
                if (isFirstReinstall)
                {
                    DebugController.Log("EngagementFunnelAnalyticsModule.onAppLunch() - reinstall game not supported !!! ANALYTICS DISABLE !!! ");
                    config.Enable = false;
                }
                else
                {
                    // FirstStartDate was set to now just above, so GameDaysCount is 0 and the
                    // first-launch event carries 0.
                    this.sendAnalyticsEvent(AnalyticsConstants.EventType_FirstAppLaunch + ":" + RelativeVarEventKey, config.GameDaysCount);
                }
            }
            else
            {
                DebugController.Log(string.Format("EngagementFunnelAnalyticsModule.onAppLunch() NOT first lounch: config.testedVar = {0}, config.testedVarValueName = {1}, current.testedVar = {2}, current.testedVarValueName = {3}",
                    config.TestedVar, config.TestedVarValueName, testVar, testVarValueName));
                // A changed var or value name, for example recorded "A" but now "B", saves Enable
                // as false, and this class never sets it back to true.
                if (config.TestedVar != testVar || config.TestedVarValueName != testVarValueName)
                {
                    DebugController.Log("EngagementFunnelAnalyticsModule.onAppLunch(): - analitycs state changed !!! ANALYTICS DISABLE !!!");
                    config.Enable = false;
                }
            }
            // Saved on every launch, including the first, so FirstStart false and the recorded
            // tested var persist.
            save();
        }

        private void onPlayButtonClick(object arg)
        {
            // One-shot: sends only while the flag is unset, then saves the flag so later sessions
            // skip it.
            if (!config.PlayButtonClicked)
            {
                this.sendAnalyticsEvent(AnalyticsConstants.EventType_FirstPlayButonClick + ":" + RelativeVarEventKey, config.GameDaysCount);
                config.PlayButtonClicked = true;
                save();
            }
        }

        private void onTeachingComplite(object arg)
        {
            // Same one-shot pattern as the play click, keyed on TeachingComplete.
            if (!config.TeachingComplete)
            {
                this.sendAnalyticsEvent(AnalyticsConstants.EventType_TeachingComplite + ":" + RelativeVarEventKey, config.GameDaysCount);
                config.TeachingComplete = true;
                save();
            }
        }

        private void onStartMiniSession(object arg)
        {
            // Incremented before the check, so the first mini session is number 1. With the list
            // {1,2,3,4,5,10,20}, sessions 1 to 5, 10 and 20 send an event; session 10, for
            // example, formats EventType_MiniMissionStart with 10. The counter is saved either
            // way.
            config.MiniSessionIndex++;
            if (this.miniSessionAnalyticsNumbers.Contains(config.MiniSessionIndex))
            {
                this.sendAnalyticsEvent(string.Format(AnalyticsConstants.EventType_MiniMissionStart, config.MiniSessionIndex) + ":" + RelativeVarEventKey, config.GameDaysCount);
            }

            save();
        }

        private void save()
        {
            ConfigManager.SaveConfig(EngagementFunnelAnalyticsConfig, config);
        }
    }
}
