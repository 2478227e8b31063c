/*
 * Shows the revive offer at game over. The popup compares the current coins with the closest
 * friend's score and runs a three-second countdown, and it closes without success when the
 * countdown runs out or the player dismisses it. Only a rewarded video result can set IsSuccess to
 * true, and the game-over controller reads it after the popup operation completes. _showedCount
 * caps the number of revive offers per game until OnStartNewGame resets it.
 */
using ArgoFramework;
using Assets.Scripts.CommonImpl.Ads;
using System;
using System.Collections;
using UnityEngine;
using Assets.ArgoFramework.Scripts.Core.SyncCodes;
using Assets.Scripts.CommonImpl.Players;
using Assets.ArgoFramework.Scripts.Core.SyncCodes.SyncScenario.Implementations;
using Assets.ArgoFramework.Scripts.Core.Ads;
using Assets.ArgoFramework.Scripts.Core.Tween;
using Assets.ArgoFramework.Scripts.Core.Tween.TweenObjects.Base;
using Assets.ArgoFramework.Scripts.Core.Singletons;
using Assets.Scripts.Scenes.Levels;

namespace Assets.Scripts.Scenes.MainScene.Subscenes.GameOverPanel
{
    public class ReviveController : ExecutablePopup
    {
        private const int _TIMER_COUNT = 3;

        public UILabel Timer;
        public ProgressBarValueProvider ScoreProgress;
        public SocialUserScoreWidget FriendWidget;
        public UILabel ScoreDiffLabel;
        public UILabel ScoreLabel;

        private bool _isSuccess;
        private IEnumerator _timer;
        /// <summary>
        /// Increments on each showing and is compared with the level's CanReviveCount in CanShow.
        /// </summary>
        private int _showedCount;

        public bool IsSuccess
        {
            get
            {
                return _isSuccess;
            }
        }

        public override ISyncOperation Show(Func<YieldInstruction> action = null)
        {
            Timer.text = _TIMER_COUNT.ToString();
            // Stops the countdown from an earlier showing so it cannot keep running beside the new
            // one.
            stopTimer();

            SocialUserScore closestFriend = null;
            if (ScoreProgress != null && FriendWidget != null)
            {
                ScoreProgress.ProgressBar.value = 0;
                
                // Falls back to the player's own best when no closest friend is known; if neither
                // exists, the progress bar is hidden.
                closestFriend = Singleton<Game>.Instance.GameController.ClosestFriend.Current ?? 
                    SocialUserScoreWidget.GetMyBestOrNull();

                FriendWidget.UpdateData(closestFriend, ClosestFriendScoreWidget.HIGH_SCORE);
            }

            long friendScore = 0;
            if (closestFriend != null)
            {
                friendScore = closestFriend.Score;
                ScoreDiffLabel.text = friendScore.ToString();
                ScoreLabel.text = 0.ToString();
            }

            if (ScoreProgress != null)
            {
                ScoreProgress.gameObject.SetActive(closestFriend != null);
            }

            return base.Show(() => 
            {
                // Reset on every showing so a result from an earlier revive does not carry over.
                _isSuccess = false;
                _showedCount++;

                if (closestFriend != null)
                {
                    // Math.Max keeps the divisor at least 1. For example, with 150 coins against a
                    // friend's 300, the bar tweens to 0.5 and the difference label counts down to
                    // 150.
                    float beginScale = (float)Singleton<Game>.Instance.CurrentCoins / Math.Max(1, friendScore);
                    new CompositeItem(
                        new FloatTween(ScoreProgress, beginScale, 0.5f),
                        new FloatTween(ScoreDiffLabel, friendScore - Singleton<Game>.Instance.CurrentCoins, 0.5f, tweenType: TweenType.IntNumber),
                        new FloatTween(ScoreLabel, Singleton<Game>.Instance.CurrentCoins, 0.5f, tweenType: TweenType.IntNumber)
                        ).Play();
                }

                StartCoroutine(_timer = timerCoroutine());

                return action != null ? action() : null;
            });
        }

        private void stopTimer()
        {
            if (_timer == null)
            {
                return;
            }
            StopCoroutine(_timer);
            _timer = null;
        }

        private IEnumerator timerCoroutine()
        {
            for (int time = _TIMER_COUNT; time > 0; time--)
            {
                Timer.text = time.ToString();
                yield return new WaitForSeconds(1);
            }

            // Running out of time is handled the same as a close click: no revive.
            OnCloseClick();
        }

        void onShowRewardedVideo(ShowRewardedVideoOperation operation)
        {
            AdsSelectionStrategy.Current.NextRewardedVideoGroup();
            // The rewarded video group advances whatever the outcome.
            _isSuccess = operation.IsSuccess;
        }

        public void OnCloseClick()
        {
            _isSuccess = false;
            stopTimer();
            Close();
        }

        public void ShowVideo()
        {
            stopTimer();
            // The rewarded video runs as the completion coroutine of Close, started on the
            // SyncCode singleton rather than on this popup.
            Singleton<SyncCode>.Instance.StartCoroutine(Close(onCompleteCoroutine: Singleton<CreepAdsManager>.Instance.
                ShowRewardedVideoWithWaiting(AdsSelectionStrategy.Current.SelectRewardedVideo(), onShowRewardedVideo)));
        }

        public void OnStartNewGame()
        {
            _showedCount = 0;
        }

        /// <summary>
        /// The offer needs all of these: not Help mode, at least NeedScoreToRevive coins, fewer
        /// than CanReviveCount showings since the last new game, and an available rewarded video
        /// provider. With CanReviveCount 1, that means one offer per new game.
        /// </summary>
        public bool CanShow()
        {
            return
                Singleton<Game>.Instance.GameMode != GameMode.Help &&
                Singleton<Game>.Instance.CurrentCoins >= 
                    PrefabSingleton<LevelsController, LevelsController.PrefabPath>.Instance.CurrentLevelTemplate.NeedScoreToRevive &&
                _showedCount < PrefabSingleton<LevelsController, LevelsController.PrefabPath>.Instance.CurrentLevelTemplate.CanReviveCount &&
                AdsSelectionStrategy.Current.SelectRewardedVideo() != AdsProviderType.Undefined;
        }
    }
}
