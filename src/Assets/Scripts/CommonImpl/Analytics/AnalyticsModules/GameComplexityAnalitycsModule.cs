/*
 * Reports game-difficulty figures: when a star record is set, when a booster pack is bought and
 * when a game ends. Each handler reads live numbers from the Game singleton's player and session
 * statistics and builds a colon-separated event id. The id starts with an AnalyticsConstants
 * prefix followed by RelativeVarEventKey from the base class, and the handler sends it with a
 * numeric value through sendAnalyticsEvent. The base class dispatches incoming events to these
 * handlers through the eventsHandlers map filled in the constructor.
 */
using Assets.ArgoFramework.Scripts.Core.Singletons;
using Assets.Scripts.CommonImpl.Players;
using Assets.Scripts.CommonImpl.Players.Statistics;
using Assets.Scripts.CommonImpl.VarServers.Types;
using Assets.Scripts.Scenes;
using Assets.Scripts.Scenes.Levels;
using Assets.Scripts.Scenes.MainScene.Boosters.Packs;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Assets.Scripts.CommonImpl.Analytics.AnalyticsModules
{
    public class GameComplexityAnalitycsModule :
        AnalyticsModule<GameComplexityAnalitycsModule, GameComplexityAnalitycsGameEvents>
    {
        public GameComplexityAnalitycsModule()
        {
            // The settings vars listed here are handed to the base class through relativeVars;
            // this module does not read them itself.
            this.relativeVars = new Dictionary<CreepArgoVarType, ArgoFramework.Scripts.Core.VarServers.Vars.IVar>()
            {
                { CreepArgoVarType.LevelSettings, SettingsSingleton<LevelSettings, LevelSettings.Path>.Instance.Var },
                { CreepArgoVarType.AngleSettings, SettingsSingleton<AngleSettings, AngleSettings.PrefabPath>.Instance.Var }
            };

            // Each event is routed only to the handler paired with it here; an event with no entry
            // has no handler in this module.
            this.eventsHandlers = new Dictionary<GameComplexityAnalitycsGameEvents, Action<object>>()
            {
                { GameComplexityAnalitycsGameEvents.OnStarsRecord, onStarsRecord },
                { GameComplexityAnalitycsGameEvents.OnBuyBooster, onBuyBooster },
                { GameComplexityAnalitycsGameEvents.OnGameOver, onGameOver },
            };
        }

        #region Event handlers
        private void onStarsRecord(object levelObj)
        {
            // Unboxing cast: the event argument has to be a boxed int, and any other type throws
            // InvalidCastException.
            var level = (int)levelObj;
            // Both star-record events share one id tail (key, level, stars now recorded) and
            // differ in value. For level 3 with 2 stars the id ends in ":3:2"; here the value is
            // the session's booster count, and in the second event it is the level's games count.
            sendAnalyticsEvent(string.Format("{0}:{1}:{2}:{3}",
                AnalyticsConstants.EventType_StarsRecord_BoostersCount,
                RelativeVarEventKey,
                level,
                Singleton<Scenes.Game>.Instance.Player.LevelResults[level][LevelStatisticKey.StarsCount]),
                Singleton<Scenes.Game>.Instance.SessionStatistic[SessionStatisticKey.BoostersCount]
                );
            sendAnalyticsEvent(string.Format("{0}:{1}:{2}:{3}",
                AnalyticsConstants.EventType_StarsRecord_GamesCount,
                RelativeVarEventKey,
                level,
                Singleton<Scenes.Game>.Instance.Player.LevelResults[level][LevelStatisticKey.StarsCount]),
                Singleton<Scenes.Game>.Instance.Player.LevelResults[level][LevelStatisticKey.GamesCount]
                );
        }

        private void onBuyBooster(object infoObj)
        {
            // During a started session the event also carries the current level and the live star
            // count; outside a game only the pack type and the purchase total are sent.
            var isGameStarted = SessionState.Started == Singleton<Scenes.Game>.Instance.SessionState;
            var currentBoosterBuyedCount = Singleton<Scenes.Game>.Instance.Player.Statistic[PlayerStatisticKey.BoosterPackBuyedCount];
            // The pack type is its position in the configured pack list, so the third pack gives
            // "T2". A pack that is not in the list makes IndexOf return -1, which gives "T-1", and
            // an argument that is not a BoosterPackInfo makes the cast throw.
            var currentBoosterPackType = string.Format("T{0}", SettingsSingleton<BoosterPackSettings, BoosterPackSettings.SettingsPath>.Instance.Packs.IndexOf((BoosterPackInfo)infoObj));
            if (isGameStarted)
            {
                sendAnalyticsEvent(string.Format("{0}:{1}:{2}:{3}:{4}",
                    AnalyticsConstants.EventType_BuyBooster_Game,
                    RelativeVarEventKey,
                    SharedPlayer.CurrentLevel,
                    currentBoosterPackType,
                    currentBoosterBuyedCount),
                    Singleton<Scenes.Game>.Instance.CurrentStarsCount
                    );
            }
            else
            {
                sendAnalyticsEvent(string.Format("{0}:{1}:{2}:{3}",
                    AnalyticsConstants.EventType_BuyBooster_NonGame,
                    RelativeVarEventKey,
                    currentBoosterPackType,
                    currentBoosterBuyedCount)
                    );
            }
                
        }

        private void onGameOver(object args)
        {
            // The id ends in the session's creep-booster count, and the value sent is the
            // session's meteor count.
            sendAnalyticsEvent(string.Format("{0}:{1}:{2}:{3}",
                AnalyticsConstants.EventType_GameOver,
                RelativeVarEventKey,
                SharedPlayer.CurrentLevel,
                Singleton<Scenes.Game>.Instance.SessionStatistic[SessionStatisticKey.CreepBoostersCount]),
                Singleton<Scenes.Game>.Instance.SessionStatistic[SessionStatisticKey.MeteorsCount]
                );
        }
        #endregion
    }

}
