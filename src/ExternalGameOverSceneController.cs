/*
 * Game-over screen that CreepSceneLoader drives through the ICreepScene hooks. On scene readiness
 * and before each show, it resets score and stars from a context, which defaults to the player's
 * current level result and gift progress. After the show, it updates the score to the current
 * coins. It then chooses from gift availability, a newly opened planet and the rate flag whether
 * to try ads, request notification permission or show the new planet popup. It also refreshes when
 * the player changes, and rechecks the app version, while it is the current scene.
 */
using System.Collections;
using System.Collections.Generic;
using ArgoFramework;
using Assets.ArgoFramework.Scripts.Core;
using Assets.ArgoFramework.Scripts.Core.Singletons;
using Assets.ArgoFramework.Scripts.Core.SocialPlatforms.FriendsScoresManagers;
using Assets.ArgoFramework.Scripts.Core.SyncCodes.SyncScenario;
using Assets.ArgoFramework.Scripts.Core.SyncCodes.SyncScenario.Implementations;
using Assets.ArgoFramework.Scripts.Core.Tween;
using Assets.ArgoFramework.Scripts.Core.Tween.TweenObjects;
using Assets.ArgoFramework.Scripts.Core.Versification;
using Assets.Scripts.CommonImpl.Ads;
using Assets.Scripts.CommonImpl.Notifications;
using Assets.Scripts.CommonImpl.Players;
using Statistics = Assets.Scripts.CommonImpl.Players.Statistics;
using Assets.Scripts.CommonImpl.Subscenes;
using Assets.Scripts.Scenes;
using Assets.Scripts.Scenes.CreepSceneLoaders;
using Assets.Scripts.Scenes.ExternalGameOverScene.Borders;
using Assets.Scripts.Scenes.ExternalStartScreenScene;
using Assets.Scripts.Scenes.Levels;
using Assets.Scripts.Scenes.Stars;
using EveryplayUsage;
using JetBrains.Annotations;
using UnityEngine;

public class ExternalGameOverSceneController : ExternalSceneController<ExternalGameOverSceneContext>, ILogContext, ICreepScene
{
	/// <summary>
	/// Objects that the loader activates, fades and deactivates as this scene's content.
	/// </summary>
	public List<GameObject> Content;
	public ScoreController ScoreController;
	public StarsCollection StarsCollection;
	public NewVersionButtonController NewVersionButton;
	public List<AnimatableButton> AnimatableButtons;
	public UILabel AllStarsLabel;

	public CameraDirection CameraDirection;


	/// <summary>
	/// Both lists stay empty; the base class reads them through getSubscenes and
	/// getExternalSubscenes.
	/// </summary>
	private readonly List<Subscene> subscenes = new List<Subscene>();
	private readonly List<string> externalSubscenes = new List<string>();

	/// <summary>
	/// Stops the score and button animations before the loader fades this content out; AfterHide
	/// reverts the buttons' changes only after the next scene is shown.
	/// </summary>
	IEnumerator ICreepScene.BeforeHide(object context)
	{
		ScoreController.Stop();
		foreach (var animatableButton in AnimatableButtons)
		{
			animatableButton.Stop();
		}

		yield break;
	}

	IEnumerator ICreepScene.AfterHide(object context)
	{
		foreach (var animatableButton in AnimatableButtons)
		{
			animatableButton.RevertChanges();
		}

		yield break;
	}

	/// <summary>
	/// Runs when the content is active but still transparent. It resets the background, shows the
	/// previous best values, refreshes the leaderboard, and resets ReloadsAllCount so TopBorder may
	/// clear the score cache once more during this showing.
	/// </summary>
	IEnumerator ICreepScene.BeforeShow(object context)
	{
		Singleton<Game>.Instance.GameController.BackgroundController.ChangeToStartValue();
		processGameOver(typecastOrDefault(context));
		ScoreController.Leaderboard.UpdateData(false);
		ScoreController.Leaderboard.ScrollView.TopBorder.ReloadsAllCount = 0;
		foreach (var animatableButton in AnimatableButtons)
		{
			animatableButton.BeforeShow();
		}
		yield break;
	}

	IEnumerator ICreepScene.AfterShowBlocked(object context)
	{
		var c = typecastOrDefault(context);

		// When a gift is ready, the new planet popup is handed to UpdateScore; without a gift, it
		// is started at the end of this method.
		var newPlanetWillBeShown = newPlanetJustOpened(c);
		var canTakeGift = Singleton<Game>.Instance.Player.GiftProgress.CanTakeGift();
		// A notification request is expected only with a gift ready, no planet popup, no rate
		// dialog, notifications allowed and no earlier end-of-game request. The flag is then
		// stored so the request happens once.
		bool notificationWillBe = canTakeGift && !newPlanetWillBeShown && !c.RateShowed &&
		                          Singleton<CreepNotificationManager>.Instance.CanShowNotification(true) &&
		                          !SharedPlayer.NotificationPermsWasRequestedOnEnd;

		ScoreController.UpdateScore(Singleton<Game>.Instance.CurrentCoins,
		                            c.LastBestResult[Statistics.LevelStatisticKey.MaxCoins],
		                            c.LastGiftProgress,
		                            notificationWillBe,
		                            canTakeGift && newPlanetWillBeShown ? showNewPlanetPopupCoroutine() : null);
		if (StarsCollection != null)
		{
			StarsCollection.SetValue(Singleton<Game>.Instance.Player.LevelResults[SharedPlayer.CurrentLevel][Statistics.LevelStatisticKey.StarsCount]);
		}

		AllStarsLabel.text = Singleton<Game>.Instance.Player.LevelResults.StarsSum.ToString();

		// Ads are tried only when no gift, planet popup or rate dialog is due.
		if (!canTakeGift && !newPlanetWillBeShown && !c.RateShowed)
		{
			yield return ShowAdsHelper.TryShowAds(ShowingAdsPosition.AfterShowMenu);
		}

		if (notificationWillBe)
		{
			SharedPlayer.NotificationPermsWasRequestedOnEnd = true;
		}

		Singleton<Game>.Instance.GameMode = GameMode.Undefined;

		foreach (var animatableButton in AnimatableButtons)
		{
			animatableButton.AnimateIfNeed();
		}

		NewVersionButton.VerifyVersion();

		// The loader awaits this hook before unblocking the UI, so the popup finishes first.
		if (newPlanetWillBeShown && !canTakeGift)
			yield return StartCoroutine(showNewPlanetPopupCoroutine());
	}

	List<GameObject> ICreepScene.GetContent()
	{
		return Content;
	}

	void ICreepScene.SetActive(bool value)
	{
		gameObject.SetActive(value);
	}

	Assets.Scripts.Scenes.Levels.CameraDirection ICreepScene.CameraDirection
	{
		get { return CameraDirection; }
	}

	public override string GetSceneName()
	{
		return CreepsExternalScenes.ExternalGameOverScreen;
	}

	protected override List<Subscene> getSubscenes()
	{
		return subscenes;
	}

	protected override List<string> getExternalSubscenes()
	{
		return externalSubscenes;
	}

	protected override ExternalGameOverSceneContext getSceneContext()
	{
		return new ExternalGameOverSceneContext();
	}

	/// <summary>
	/// Subscribes to friend score, version and player events, which OnDestroy removes. It also
	/// shows default values before any transition.
	/// </summary>
	protected override IEnumerator onSceneReady()
	{
		Singleton<Game>.Instance.FriendScoresManager.NearFriendsLoaded += ScoreController.Leaderboard.OnNearFriendsLoaded;
		processGameOver(typecastOrDefault(null));

		SettingsSingleton<AzureVersionLoader, AzureVersionLoader.Path>.Instance.VersionChanged += onVersionChanged;
		Singleton<Game>.Instance.PlayerChanged += onPlayerChanged;

		// Each planet validates its material with its own index in Planets.
		for (int i = 0; i < LevelsController.Instance.Planets.Length; i++)
		{
			LevelsController.Instance.Planets[i].ValidateMaterial(i);
		}

		yield break;
	}

	protected override IEnumerator show(ExternalGameOverSceneContext context)
	{
		yield break;
	}

	protected override IEnumerator hide(ExternalGameOverSceneContext context)
	{
		yield break;
	}

	/// <summary>
	/// Stars earned this game are the current stars minus the previous best, e.g. 3 now and 1
	/// before gives 2. The result is true when a new level exists, stars were earned, and IsSatisfy
	/// fails for the star sum minus those 2.
	/// </summary>
	private static bool newPlanetJustOpened(ExternalGameOverSceneContext c)
	{
		var level = NewLevelIndicator.GetNewLevel();
		var earned = Singleton<Game>.Instance.Player.LevelResults[SharedPlayer.CurrentLevel][Statistics.LevelStatisticKey.StarsCount] - c.LastBestResult[Statistics.LevelStatisticKey.StarsCount];

		bool isFirstStarAchieve = level != null && earned > 0 &&
								  !Singleton<Game>.Instance.Player.IsSatisfy(level.Value, Singleton<Game>.Instance.Player.LevelResults.StarsSum - earned);
		return isFirstStarAchieve;
	}

	public IEnumerator AfterShowUnblocked(object context)
	{
		Singleton<CreepAdsManager>.Instance.UpdateBanner();
		yield break;
	}

	public void AfterFirstShow()
	{
	}

	/// <summary>
	/// Scale that the loader animates the big creep to while opening this scene.
	/// </summary>
	public Vector3 PlanetScale { get { return new Vector3(1f, 0.9f, 1f); } }
	public CreepSceneName Name { get { return CreepSceneName.GameOver; } }

	public void OnBackToMenuClick()
	{
		// Opens the start scene after 0.3 s, passing the new level as its context.
		CreepSceneLoader.Instance.Open(CreepSceneName.Start, 0.3f, true, NewLevelIndicator.GetNewLevel());
	}

	public void OnPlaybackClick()
	{
		DebugController.Log("OnPlaybackClick");
		if (Everyplay.IsRecordingSupported())
		{
			DebugController.Log("Start playing last record");
			Everyplay.PlayLastRecording();
		}
	}

	/// <summary>
	/// Waits one frame, fires ChangeOnClose with a context whose OnClose does nothing, then keeps
	/// the UI blocked until the popup's show completes.
	/// </summary>
	private IEnumerator showNewPlanetPopupCoroutine()
	{
		yield return null; // Ждем отрисовки контрола
		var popupContext = new NewPlanetPopupContext
		{
			OnClose = () =>
			{
			}
		};

		Singleton<SubsceneManager>.Instance.FireSubsceneEvent("ChangeOnClose", popupContext, "Prefabs/Subscenes/NewPlanetRoot");
		Singleton<InteractiveUIManager>.Instance.BlockUI();
		
		yield return Singleton<SubsceneManager>.Instance.UpdateView(SubsceneViewActionType.SHOW, "Prefabs/Subscenes/NewPlanetRoot");
		Singleton<InteractiveUIManager>.Instance.UnblockUI();
	}

	private void onVersionChanged()
	{
		// Rechecks only while this is the current scene and a transition is running, because
		// PrevScene is set only during Open.
		if (Equals(CreepSceneLoader.Instance.CurrentScene) && CreepSceneLoader.Instance.PrevScene != null)
			NewVersionButton.VerifyVersion();
	}

	private void OnDestroy()
	{
		// At quit the singletons may already be gone.
		if (Singleton<Game>.Instance != null)
		{
			Singleton<Game>.Instance.FriendScoresManager.NearFriendsLoaded -= ScoreController.Leaderboard.OnNearFriendsLoaded;
			Singleton<Game>.Instance.PlayerChanged -= onPlayerChanged;
		}
		if (SettingsSingleton<AzureVersionLoader, AzureVersionLoader.Path>.Instance != null)
			SettingsSingleton<AzureVersionLoader, AzureVersionLoader.Path>.Instance.VersionChanged -= onVersionChanged;
	}

	private void onPlayerChanged(bool playerDataChanged)
	{
		// Ignored unless this is the current scene; otherwise the planets are revalidated and the
		// screen is refreshed from the default context.
		if (!Equals(CreepSceneLoader.Instance.CurrentScene))
		{
			return;
		}

		for (int i = 0; i < LevelsController.Instance.Planets.Length; i++)
		{
			LevelsController.Instance.Planets[i].ValidateMaterial(i);
		}
		processGameOver(typecastOrDefault(null), playerDataChanged);
	}

	private void processGameOver(ExternalGameOverSceneContext context, bool playerDataChanged = true)
	{
		// Stops any running score update before setting the score directly; when playerDataChanged
		// is false, only the total star label changes.
		if (playerDataChanged)
		{
			ScoreController.Stop();
			ScoreController.ChangeScore(context.LastBestResult[Statistics.LevelStatisticKey.MaxCoins],
			                            context.LastGiftProgress, false);
			if (StarsCollection != null)
			{
				StarsCollection.SetValue(context.LastBestResult[Statistics.LevelStatisticKey.StarsCount]);
			}
		}
		AllStarsLabel.text = Singleton<Game>.Instance.Player.LevelResults.StarsSum.ToString();
	}

	private static ExternalGameOverSceneContext typecastOrDefault(object context)
	{
		// The fallback uses the player's current level result and gift progress, so previous and
		// current values match and RateShowed is false.
		return (context as ExternalGameOverSceneContext) ?? new ExternalGameOverSceneContext
		                                                    {
			                                                    LastBestResult = Singleton<Game>.Instance.Player.CurrentLevelResult,
			                                                    LastGiftProgress = Singleton<Game>.Instance.Player.GiftProgress.CurrentProgress
		                                                    };
	}

	private ISyncScenarioItem setAlpha(float endValue)
	{
		// Fades all content objects to endValue over 0.2 s.
		return AlphaTween.Play(Content, endValue, 0.2f, EaseType.Linear, TweenEndValueType.To, null);
	}
}
