/*
 * Handles a start-screen button press by storing the button's game mode on the game singleton,
 * starting the game scene load, and then reporting three analytics events.
 */
using System;
using Assets.Scripts.CommonImpl.Analytics.AnalyticsModules;
using Assets.ArgoFramework.Scripts.Core.Singletons;
using Assets.Scripts.Scenes.CreepSceneLoaders;
using Assets.Scripts.Scenes.Levels;
using UnityEngine;
using ArgoFramework;

namespace Assets.Scripts.Scenes.ExternalStartScreenScene
{
    public class StartGameButton : MonoBehaviour
    {

        /// <summary>
        /// Set per button in the inspector. On click it is copied unchanged to the game singleton.
        /// </summary>
        public GameMode GameMode;

        private void OnClick()
        {
            DebugController.Log(String.Format ("StartGameButton[{0}].onClick()", GameMode));

            // The mode is stored before the scene load is requested. The Game setter raises
            // GameModeChanged only when the mode actually differs.
            Singleton<Game>.Instance.GameMode = GameMode;
            CreepSceneLoader.Instance.Open(CreepSceneName.Game, 0.3f);

            // The three events are reported in this order, each with a null second argument.
            AnalyticsModule<EngagementFunnelAnalyticsModule, EngagementFunnelAnalyticsEvent>.Instance.ProcessEvent(EngagementFunnelAnalyticsEvent.OnPlayButtonClick, null);
            AnalyticsModule<EngagementFunnelAnalyticsModule, EngagementFunnelAnalyticsEvent>.Instance.ProcessEvent(EngagementFunnelAnalyticsEvent.OnStartMiniSession, null);
            AnalyticsModule<UserActivityAnalyticsModule, UserActivityAnalyticsGameEvent>.Instance.ProcessEvent(UserActivityAnalyticsGameEvent.MiniSessionStart, null);
        }
    }
}
