/*
 * Animates the game-over score panel and hands control to the gift flow when it finishes.
 * ChangeScore sets the starting view, with the best score shown and the current score at zero.
 * UpdateScore locks leaderboard dragging and starts a timed scenario. The scenario waits, counts
 * the current score up while advancing gift progress, then checks for a new record. With no
 * record, it hands off to the gift controller at once; with a record, it flashes and updates Best
 * first. Stop cancels the running scenario and jumps the labels to their final values.
 * _moveToMaxScore holds the one scenario that may run at a time.
 */
using System.Collections;
using System.Collections.Generic;
using Assets.ArgoFramework.Scripts.Core.Audio;
using Assets.ArgoFramework.Scripts.Core.ConstantsContainers;
using Assets.ArgoFramework.Scripts.Core.Helpers;
using Assets.ArgoFramework.Scripts.Core.Singletons;
using Assets.ArgoFramework.Scripts.Core.SyncCodes.SyncScenario;
using Assets.ArgoFramework.Scripts.Core.SyncCodes.SyncScenario.Implementations;
using Assets.Scripts.CommonImpl.Players;
using Assets.Scripts.CommonImpl.Players.Statistics;
using Assets.Scripts.CommonUIImpl.Buttons;
using Assets.Scripts.Scenes;
using Assets.Scripts.Scenes.ExternalGameOverScene;
using Assets.Scripts.Scenes.ExternalStartScreenScene.Gifts;
using UnityEngine;

public class ScoreController : SimpleIconButtonsController
{
    [ChooseFromList(typeof(CreepsUISounds))] 
    public string MaxScoreNotReached;
    [ChooseFromList(typeof(CreepsUISounds))]
    public string MaxScoreReached;
    public Assets.Scripts.Scenes.MainScene.Subscenes.GameOverPanel.ScoreButton Current;

    public Assets.Scripts.Scenes.MainScene.Subscenes.GameOverPanel.ScoreButton Best;

    public GiftController GiftController;

    public float WaitTime;

    public List<IncrementContext> SocreIncrements;

    public LeaderboardListController Leaderboard;


    /// <summary>
    /// Non-null only while a scenario is running, because the completion callback resets it to
    /// null.
    /// </summary>
    private ISyncScenarioItem _moveToMaxScore;

    /// <summary>
    /// Shows maxScore on Best and the leaderboard, resets Current to 0, and turns off its icon when
    /// onlyBest is set. The gift view starts at giftProgress.
    /// </summary>
    public void ChangeScore(long maxScore, int giftProgress, bool onlyBest)
    {
        updateMaxScore(maxScore);

        if (Current != null)
        {
            Current.IconButton.IsAvailable = !onlyBest;
            Current.Value.text = 0.ToString();
        }

        GiftController.UpdateView(false, giftProgress);
        GiftController.UpdateCurrentProgress(giftProgress);
    }

    public void UpdateScore(long score, long lastMaxScore, int lastGiftProgress, bool showNotification, IEnumerator planetPopupCoroutine = null)
    {
        // Dragging stays off during the animation; the only re-enable here is in the no-new-record
        // branch of the scenario.
        Leaderboard.ScrollView.DragCarousel.enabled = false;

        moveToMaxScoreCoroutine(score, lastMaxScore, lastGiftProgress, showNotification, planetPopupCoroutine);
    }
    
    /// <summary>
    /// Cuts the animation short. Best is reset from the stored MaxCoins result and Current from the
    /// game's CurrentCoins, so the panel shows end values even if counting was interrupted.
    /// </summary>
    public void Stop()
    {
        if (_moveToMaxScore != null)
            _moveToMaxScore.Stop();
        updateMaxScore(Singleton<Game>.Instance.Player.LevelResults[SharedPlayer.CurrentLevel][LevelStatisticKey.MaxCoins]);

        if (Current != null)
        {
            Current.Value.text = Singleton<Game>.Instance.CurrentCoins.ToString();
        }

        GiftController.Stop();
    }

    private void moveToMaxScoreCoroutine(long score, long lastMaxScore, int lastGiftProgress, bool showNotification, IEnumerator planetPopupCoroutine = null)
    {
        // Stopping any earlier scenario keeps two animations from writing to the same labels and
        // gift progress.
        if (_moveToMaxScore != null)
            _moveToMaxScore.Stop();

        _moveToMaxScore = new SyncScenario(new ISyncScenarioItem[]
            {
                new TimeWaiterScenarioItem(WaitTime, true),
                new CoroutineScenarioItem(IncrementHelper.Increment(SocreIncrements, 1, score, (current) =>
                {
                    Current.Value.text = current.ToString();
                    // Gift progress is lastGiftProgress plus the counted value; for example 40
                    // plus 15 shows 55.
                    GiftController.UpdateCurrentProgress(lastGiftProgress + (int) current);
                }), true),
                new ActionScenarioItem(() =>
                {
                    // This compares the previous best with the stored MaxCoins for the current
                    // level. With 120 against 120 there is no new record; with 120 against 150 the
                    // record path runs.
                    if (lastMaxScore >= Singleton<Game>.Instance.Player.LevelResults[SharedPlayer.CurrentLevel][LevelStatisticKey.MaxCoins])
                    {
                        UIAudioPlayer.Instance.PlaySound(MaxScoreNotReached);

                        GiftController.UpdateView(false, null);
                        GiftController.OnTakeClick(true, showNotification, planetPopupCoroutine);

                        Leaderboard.ScrollView.DragCarousel.enabled = true;

                        // Stops the scenario after doing the gift handoff here, so the record
                        // steps that follow are not meant to run on this path.
                        _moveToMaxScore.Stop();
                    }
                    else if (Best != null)
                    {
                        Best.AnimatePress();
                    }
                }),
                new TimeWaiterScenarioItem(0.4f, true),
                new ActionScenarioItem(() =>
                { 
                    // Best now shows the stored MaxCoins, about 0.4 s after the press animation.
                    updateMaxScore(Singleton<Game>.Instance.Player.LevelResults[SharedPlayer.CurrentLevel][LevelStatisticKey.MaxCoins]);

                    UIAudioPlayer.Instance.PlaySound(MaxScoreReached);
                }),
                new TimeWaiterScenarioItem(0.2f, true),
                new ActionScenarioItem(() =>
                {
                    GiftController.UpdateView(false, null);
                    GiftController.OnTakeClick(true, showNotification, planetPopupCoroutine);
                })
            },
            (s, force) =>
            {
                // Called when the scenario ends, which lets Stop and later runs see that nothing
                // is running.
                _moveToMaxScore = null;
            });
        _moveToMaxScore.Play();
    }
    /// <summary>
    /// Best and Leaderboard are both optional, so each is updated only when assigned.
    /// </summary>
    private void updateMaxScore(long maxScore)
    {
        if (Best != null)
        {
            Best.Value.text = maxScore.ToString();
        }

        if (Leaderboard != null)
        {
            Leaderboard.UpdateScore(maxScore);
        }
    }
}
