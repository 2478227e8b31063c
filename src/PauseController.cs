/*
 * Pauses and resumes gameplay from the pause button, from the application going to the background,
 * and from booster purchases. Opening pauses the game and shows the settings subscene in pause
 * mode. Its close callback either resumes after a countdown, ends the session, or resumes at once
 * and applies a bought booster. curPauseFalseCoroutine and uiBlocked are shared between these
 * paths so that a new pause can cancel a running countdown and release the UI block that countdown
 * took.
 */
using System.Collections;
using Assets.ArgoFramework.Scripts.Core.Singletons;
using Assets.ArgoFramework.Scripts.Core.SyncCodes;
using Assets.ArgoFramework.Scripts.Core.SyncCodes.SyncScenario;
using Assets.ArgoFramework.Scripts.Core.SyncCodes.SyncScenario.Implementations;
using Assets.ArgoFramework.Scripts.Core.Tween.TweenObjects;
using Assets.ArgoFramework.Scripts.Core.Audio;
using Assets.ArgoFramework.Scripts.Core.ConstantsContainers;
using UnityEngine;
using Assets.Scripts.CommonImpl.Subscenes;
using System.Collections.Generic;
using Assets.Scripts.Scenes;
using Assets.Scripts.Scenes.Levels;

public class PauseController : MonoBehaviour
{
    public UIWidget PauseTrueBatton;
	public UILabel PauseTimerLabel;
	public int PauseTime;
	[ChooseFromList(typeof(CreepsUISounds))]
	public string SoundOnSecond;
	public List<UIRect> HideOnShow;

	IEnumerator curPauseFalseCoroutine;
    bool uiBlocked = false;    

    private void Start()
    {
        // Puts the controls into the unpaused state: countdown hidden, game unpaused, pause button
        // shown.
        pauseFalseEnd();
        Singleton<ArgoApp>.Instance.ApplicationPause += onApplicationPause;
    }

    void onApplicationPause(bool pauseStatus)
    {
        // Only going into the background opens the pause menu; returning does nothing here.
        if (pauseStatus)
        {
            OnPauseTrueButtonClick();
        }
    }

	public void OnPauseTrueButtonClick()
    {
        // && binds tighter than ||. The call is ignored in Help mode, or when no countdown is
        // running and the game is not both started and unpaused, so a pause can still interrupt a
        // resume countdown.
        if (Singleton<Game>.Instance.GameMode == GameMode.Help || curPauseFalseCoroutine == null && !Singleton<Game>.Instance.IsStartedAndNotPaused)
        {
            return;
        }

        StartCoroutine(showCoroutine());
    }

    public void BuyBoosters(BoosterBase booster)
    {
        StartCoroutine(showCoroutine(booster));
    }

    IEnumerator showCoroutine(BoosterBase booster = null)
    {
        // Cancelling a running countdown also releases the UI block it holds, which keeps the
        // block taken below balanced.
        stopPauseFalse();
        Singleton<Game>.Instance.GameController.SetPause(true);

        PauseTrueBatton.gameObject.SetActive(false);
        PauseTimerLabel.gameObject.SetActive(false);

        Singleton<InteractiveUIManager>.Instance.BlockUI();
        // The subscene show is started before the context event fires and is awaited only after
        // HideOnShow has faded out.
        Coroutine coroutine = Singleton<SubsceneManager>.Instance.UpdateView(SubsceneViewActionType.SHOW, "Prefabs/Subscenes/SettingsRoot");
        Singleton<SubsceneManager>.Instance.FireSubsceneEvent(
            "ChangeOnClose", new SettingsPopupContext()
            {
                Label = "PAUSE",
                IconButtons = new List<int>() { 0, 1, 2, 3 },
                BoosterType = booster != null ? (BoosterType?)booster.BoosterType : null,
                OnClose = (closeType) =>
                {
                    StartCoroutine(onClose(closeType, booster));
                },
                IsPause = true,
            }, "Prefabs/Subscenes/SettingsRoot"
            );

        yield return this.WaitOperations(new AlphaTween(HideOnShow, 0, 0.3f).PlayAndReturnSelf());
        yield return coroutine;

        Singleton<InteractiveUIManager>.Instance.UnblockUI();
    }

    IEnumerator onClose(SettingsCloseType closeType, BoosterBase booster)
    {
        // HideOnShow fades back in before any close action runs.
        yield return this.WaitOperations(AlphaTween.Play(HideOnShow, 1, 0.3f));

        switch (closeType)
        {
            case SettingsCloseType.DefaultClose:
                PauseFalse();
                break;
            case SettingsCloseType.StopGame:
                stopCoroutine();
                break;
            case SettingsCloseType.BoostersBuyed:
                // A booster purchase resumes at once, skipping the countdown, before the booster
                // is used.
                pauseFalseEnd();

                if (booster != null)
                {
                    booster.OnClick();
                }
                break;
            default:
                break;
        }
    }

    public Coroutine PauseFalse()
    {
        curPauseFalseCoroutine = pauseFalseCoroutine();
        return StartCoroutine(curPauseFalseCoroutine);
    }

    IEnumerator pauseFalseCoroutine()
	{
        // Set before blocking so stopPauseFalse knows this countdown owns a UI block.
        uiBlocked = true;
        Singleton<InteractiveUIManager>.Instance.BlockUI();

        PauseTimerLabel.gameObject.SetActive(true);

		// With PauseTime 3 the label shows 3, 2, 1, each with a sound, a scale-in from 0.1, a
		// short wait and a fade.
		for (int i = 0; i < PauseTime; i++)
		{
			PauseTimerLabel.text = (PauseTime - i).ToString();
            PauseTimerLabel.alpha = 1;
            PauseTimerLabel.transform.localScale = new Vector3(0.1f, 0.1f, 0.1f);
            UIAudioPlayer.Instance.PlaySound(SoundOnSecond);
            yield return this.WaitOperations(new SyncScenario
                (
                    new ScaleTween(PauseTimerLabel.gameObject, new Vector3(1f, 1f, 1f), 0.15f),                    
                    new TimeWaiterScenarioItem(0.1f),
                    new AlphaTween(PauseTimerLabel.gameObject, 0, 0.3f)
                ).PlayAndReturnSelf());
		}

        // Cleared before unblocking, so the stopPauseFalse call inside pauseFalseEnd does not
        // unblock a second time.
        uiBlocked = false;
        Singleton<InteractiveUIManager>.Instance.UnblockUI();
        pauseFalseEnd();
    }

    void stopPauseFalse()
    {
        if (curPauseFalseCoroutine == null)
        {
            return;
        }

        if (uiBlocked)
        {
            uiBlocked = false;
            Singleton<InteractiveUIManager>.Instance.UnblockUI();
        }

        StopCoroutine(curPauseFalseCoroutine);
        curPauseFalseCoroutine = null;
    }

    /// <summary>
    /// Clearing curPauseFalseCoroutine makes OnPauseTrueButtonClick depend on IsStartedAndNotPaused
    /// again.
    /// </summary>
    void pauseFalseEnd()
    {
        stopPauseFalse();
        PauseTimerLabel.gameObject.SetActive(false);
        Singleton<Game>.Instance.GameController.SetPause(false);
        PauseTrueBatton.gameObject.SetActive(true);
    }

    /// <summary>
    /// Handles the StopGame close: unpauses, then ends the session by calling SetSessionState with
    /// true as its second argument.
    /// </summary>
    void stopCoroutine()
    {
        pauseFalseEnd();
        Singleton<Game>.Instance.GameController.SetSessionState(SessionState.Ended, true);
    }
}
