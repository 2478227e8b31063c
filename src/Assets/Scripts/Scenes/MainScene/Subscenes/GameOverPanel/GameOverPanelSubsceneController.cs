/*
 * Runs the end of a game session on the main scene. UpdateData receives session-state events. When
 * a session ends, it either runs a timed showing that makes a tap collider live and then continues
 * on its own, or, when forced, goes straight to the wrap-up coroutine. The wrap-up may offer a
 * revive through ReviveController and restart play. Otherwise it updates ad, rating and player
 * progress counters, may show the rate popup and an ad, and opens the game-over or start scene.
 * The showingCoroutine field lets the Prepare state or the wrap-up cancel a pending automatic
 * showing.
 */
using System.Collections;
using ArgoFramework;
using Assets.ArgoFramework.Scripts.Core.Singletons;
using Assets.Scripts.CommonImpl;
using Assets.Scripts.CommonImpl.Analytics.AnalyticsModules;
using Assets.Scripts.Scenes;
using Assets.ArgoFramework.Scripts.Core.Audio;
using UnityEngine;
using Assets.Scripts.CommonImpl.Players;
using Assets.Scripts.CommonImpl.Players.Statistics;
using Assets.ArgoFramework.Scripts.Core.SyncCodes.SyncScenario;
using Assets.ArgoFramework.Scripts.Core.SyncCodes.SyncScenario.Implementations;
using Assets.ArgoFramework.Scripts.Core.SyncCodes;
using Assets.Scripts.CommonImpl.Ads;
using Assets.Scripts.CommonImpl.SocialPlatforms;
using Assets.Scripts.Scenes.Levels;
using Assets.Scripts.Scenes.CreepSceneLoaders;

namespace Assets.Scripts.Scenes.MainScene.Subscenes.GameOverPanel
{
    public class GameOverPanelSubsceneEvents
    {
        /// <summary>
        /// UpdateData ignores every event type other than this one.
        /// </summary>
        public const string SetSessionStateEvent = "SetSessionStateEvent";
    }

    public class GameOverPanelSubsceneContext
    {
        /// <summary>
        /// When true, the ended session skips the timed showing and the revive offer, and it ends
        /// by opening the start scene instead of the game-over scene.
        /// </summary>
        public bool Force = false;
        /// <summary>
        /// Read only in the Prepare state. When true, the revive counter is not reset, so revives
        /// already used still count against the level's limit.
        /// </summary>
        public bool IsContinue = false;
    }

    public class GameOverPanelSubsceneController : MonoBehaviour, ISubsceneObjectController
    {
        public Collider Collider;

        public int ShowingTime;        
        public ReviveController ReviveController;
        public PauseController PauseController;

        /// <summary>
        /// Counts sessions since the rate popup was last shown for beating a friend. The large
        /// start value lets that condition pass before its first reset, unless
        /// ScoreOnBeatFriendStep is larger.
        /// </summary>
        int showOnBeatSessionsCount = 1000;

        /// <summary>
        /// Kept modulo ShowRateStep; the rating popup comes due when it wraps to 0.
        /// </summary>
        int showRateI = 0;
        public RateController RateController;        
        private const string _SHARE_TEXT_TEMPLATE = "I crushed {0} meany creeps in the new Roll the Wall game. Come, join me!";

        IEnumerator showingCoroutine;

        public void UpdateData(string eventType, object contextObject)
        {
            // A null context casts without error but then throws when the Ended or Prepare branch
            // reads its fields.
            GameOverPanelSubsceneContext context = (GameOverPanelSubsceneContext)contextObject;
            switch (eventType)
            {
                case GameOverPanelSubsceneEvents.SetSessionStateEvent:
                    onSetSessionStateEvent(context);
                    break;
            }
        }

        void onSetSessionStateEvent(GameOverPanelSubsceneContext context)
        {
            switch (Singleton<Game>.Instance.SessionState)
            {
                case SessionState.Ended:

                    if (context.Force)
                    {
                        StartCoroutine(onOpenGameColliderClicked(true));
                    }
                    else
                    {
                        showingCoroutine = gameOverShowingCoroutine();
                        StartCoroutine(showingCoroutine);
                    }
                    break;
                case SessionState.Prepare:

                    if (showingCoroutine != null)
                    {
                        StopCoroutine(showingCoroutine);
                    }

                    if (!context.IsContinue)
                    {
                        ReviveController.OnStartNewGame();
                    }               

                    // Turns off the tap target so a click during the new session cannot start the
                    // wrap-up.
                    Collider.enabled = false;
                    break;
            }
        }
        IEnumerator onOpenGameColliderClicked(bool force)
        {
            // Disabling the collider first makes the check in gameOverShowingCoroutine fail, so
            // the automatic path cannot start a second wrap-up.
            Collider.enabled = false;

            if (showingCoroutine != null)
            {
                StopCoroutine(showingCoroutine);
            }

            // Help mode goes back to the start scene without changing any progress or counters.
            if (Singleton<Game>.Instance.GameMode == GameMode.Help)
            {
                CreepSceneLoader.Instance.Open(CreepSceneName.Start);
                yield break;
            }

            PauseController.PauseTrueBatton.gameObject.SetActive(false);

			// Captured before the Append and the gift increment below change the player's data, so
			// the game-over scene gets the values from before this session.
			var lastlevel = new LevelResult(Game.Instance.Player.LevelResults[SharedPlayer.CurrentLevel]);
			int lastGiftProgress = Game.Instance.Player.GiftProgress.CurrentProgress;
			var player = Game.Instance.Player;
			var rateShowed = false;

            if (!force)
            {
                if (ReviveController.CanShow())
                {
                    // After a successful revive the session restarts, and none of the
                    // end-of-session bookkeeping below runs.
                    yield return this.WaitOperations(ReviveController.Show());

                    if (ReviveController.IsSuccess)
                    {
                        yield return StartCoroutine(restart());
                        yield break;
                    }
                }                
            }          

            showOnBeatSessionsCount++;

            showRateI++;

            player.SessionsForAds++;
            player.UpdateAvgScore(Singleton<Game>.Instance.CurrentStarsCount, ShowingAdsStragy.CurrentInterstitial.SessionsCountForAvgScore);

            // Wraps the ad counter by the session count chosen for the current average score; for
            // a count of 4 it cycles 1, 2, 3, 0.
            player.SessionsForAds = player.SessionsForAds % ShowingAdsStragy.CurrentInterstitial.GetAdsSessionsCount(Singleton<Game>.Instance.Player.AvgScore);

            showRateI = showRateI % ShowingRateStrategy.Current.ShowRateStep;

            // && binds tighter than ||. The popup shows to an unrated player on the first game or
            // when showRateI wraps (with ShowRateStep 3: 1, 2, 0), or after beating somebody with
            // enough coins once enough sessions have passed since the last such popup.
            if (!SharedPlayer.IsRated &&
                (Singleton<Game>.Instance.Player.IsFirstGame || showRateI == 0)
                ||
                Singleton<Game>.Instance.BeatSomebody &&
                Singleton<Game>.Instance.CurrentCoins >= ShowingRateStrategy.Current.ScoreOnBeatFriend &&
                showOnBeatSessionsCount >= ShowingRateStrategy.Current.ScoreOnBeatFriendStep
                )
            {
                showOnBeatSessionsCount = 0;
                yield return this.WaitOperations(RateController.Show());
				rateShowed = true;
            }

            Singleton<Game>.Instance.Player.LevelResults[SharedPlayer.CurrentLevel].Append(new LevelResult(Singleton<Game>.Instance.CurrentStarsCount, Singleton<Game>.Instance.CurrentCoins, 1));

			Singleton<Game>.Instance.Player.DaylyRecored = Singleton<Game>.Instance.CurrentCoins;
			Singleton<Game>.Instance.Player.GiftProgress.CurrentProgress += Singleton<Game>.Instance.CurrentCoins;
            AnalyticsModule<GameComplexityAnalitycsModule, GameComplexityAnalitycsGameEvents>.Instance.ProcessEvent(GameComplexityAnalitycsGameEvents.OnGameOver);

            foreach (PlayerStatisticKeyGroup group in PlayerStatisticUtils.PlayerStatisticKeyGroups.Values)
            {
                group.UpdateValues(Singleton<Game>.Instance.Player.Statistic,
                    Singleton<Game>.Instance.SavedStatistic[group.All]);
            }

            Singleton<CreepSocialManager>.Instance.UpdateSocialIfNeed();

            Collider.enabled = false;

            yield return ShowAdsHelper.TryShowAds(ShowingAdsPosition.BeforeShowMenu);

			if (force)
			{	
				CreepSceneLoader.Instance.Open(CreepSceneName.Start);
			}
			else
			{
				CreepSceneLoader.Instance.Open(CreepSceneName.GameOver,
					nextContext: new ExternalGameOverSceneContext
					{
						LastBestResult = lastlevel,
						LastGiftProgress = lastGiftProgress,
						RateShowed = rateShowed,
					});
			}
        }

        /// <summary>
        /// Resumes play after a revive while the UI stays blocked. The creep-hiding scenario starts
        /// 0.2 s later and is not awaited, and StartGame runs only after the pause countdown
        /// finishes.
        /// </summary>
        private IEnumerator restart()
        {
            Collider.enabled = false;
            PrefabSingleton<CreepsAudio, CreepsAudio.CreepsAudioSingletonPrefabPath>.Instance.ChangeToGameplayTrack();

            Singleton<InteractiveUIManager>.Instance.BlockUI();

            Singleton<Game>.Instance.GameController.PrepareGame(true);

            yield return Singleton<Game>.Instance.GameController.BigCreep.BombDefence.Show(null, true);

            new SyncScenario(
                new TimeWaiterScenarioItem(0.2f),
                new ActionScenarioItem(() => Singleton<Game>.Instance.GameController.HideCreeps(0.2f))
                ).Play();

            yield return PauseController.PauseFalse();
            Singleton<Game>.Instance.GameController.StartGame();

            Singleton<InteractiveUIManager>.Instance.UnblockUI();
        }

        /// <summary>
        /// With ShowingTime 6, the UI is blocked for 1 s, then the collider is clickable for 1 s
        /// before the wrap-up may start by itself. The float divisor gives about 0.67 s per phase
        /// for ShowingTime 4.
        /// </summary>
        IEnumerator gameOverShowingCoroutine()
        {
            Singleton<InteractiveUIManager>.Instance.BlockUI();
            yield return new WaitForSeconds(ShowingTime / 6f);
            Singleton<InteractiveUIManager>.Instance.UnblockUI();

            Collider.enabled = true;
            yield return new WaitForSeconds(ShowingTime / 6f);

            // If a click or the Prepare state has disabled the collider in the meantime, that path
            // has already taken over, so the automatic wrap-up is skipped.
            if (Collider.enabled)
            {
                OnGameOverEvent();
            }
        }

        public void OnGameOverEvent()
        {
            DebugController.Log("onGameOverEvent " + Singleton<Game>.Instance.CurrentStarsCount);
            StartCoroutine(onOpenGameColliderClicked(false));
        }
    }
}
