/*
 * Runs a play session: each fixed step advances the wave conditions, ends the session once the
 * main wave reports Done, and spawns from the teaching wave until it is done, then from the main
 * wave. PrepareGame builds or resets the waves and enters Prepare, and StartGame enters Started.
 * SetSessionState is the one path that stores the state, raises a change event, pauses everything
 * except in Started and notifies the game-over and top panels. Gate presses arrive as
 * MoveGateEvent and rotate the defence, while HideCreeps and HideDefence return fades used when
 * the scene hides. PrepareGame must run before the first started step, since only it creates
 * CurrentWave.
 */
using ArgoFramework;
using AzureCommon;
using UnityEngine;
using Assets.ArgoFramework.Scripts.Core.Audio;
using Assets.ArgoFramework.Scripts.Core.Singletons;
using Assets.ArgoFramework.Scripts.Core.Events.Core;
using Assets.ArgoFramework.Scripts.Core.Events.Impl.GlobalEvents;
using Assets.ArgoFramework.Scripts.Core.Events.EventsModels;
using Assets.Scripts.CommonImpl;
using Assets.Scripts.CommonImpl.Analytics;
using Assets.Scripts.CommonImpl.Ads;
using Assets.Scripts.CommonImpl.Players;
using Assets.Scripts.CommonImpl.Storyline;
using Assets.Scripts.Scenes;
using Assets.Scripts.Scenes.CreepSceneLoaders;
using Assets.Scripts.Scenes.Levels;
using Assets.Scripts.Scenes.Levels.Waves;
using Assets.Scripts.Scenes.Levels.Waves.Conditions.Teaching;
using Assets.Scripts.Scenes.MainScene.Boosters;
using Assets.Scripts.Scenes.MainScene.Creeps.CreepTypes;
using Assets.Scripts.Scenes.MainScene.Events;
using Assets.Scripts.Scenes.MainScene.Subscenes;
using Assets.Scripts.Scenes.MainScene.Subscenes.GameOverPanel;
using Assets.Scripts.Scenes.MainScene.Teaching;
using Assets.Scripts.Scenes.Stars;
using Assets.Scripts.Tracking;
using Assets.ArgoFramework.Scripts.Core.SyncCodes;
using Assets.ArgoFramework.Scripts.Core.SyncCodes.SyncScenario;
using Assets.ArgoFramework.Scripts.Core.SyncCodes.SyncScenario.Implementations;
using Assets.ArgoFramework.Scripts.Core.Tween;
using Assets.ArgoFramework.Scripts.Core.Tween.TweenObjects;

public class GameController : MonoBehaviour
{
    public BigCreep BigCreep;
	public SpawnController SpawnController;
	public OverlayController OverlayController;
	public BoostersMenu BoostersMenu;
	public BackgroundController BackgroundController;
	public WaveView WaveView;
	public Camera[] ScreenShotCameras;
    public ClosestFriendScoreWidget ClosestFriend;

	/// <summary>
	/// When true, FixedUpdate skips condition updates, the Done check and spawning alike;
	/// PrepareGame clears it.
	/// </summary>
	private bool _spawnLocked;
    /// <summary>
    /// Replaced by a new wave on each fresh PrepareGame; on a continue the same wave is kept and
    /// only its conditions are reset.
    /// </summary>
    public Wave CurrentWave;
    public TeachingWave CurrentTeachingWave;

    /// <summary>
    /// One shared event with BoosterType.Undefined, raised on every gate press instead of
    /// allocating a new one each time.
    /// </summary>
    private static readonly TeachingClickEvent _teachingClickEvent = new TeachingClickEvent(BoosterType.Undefined);

	private void Awake()
	{
	    // Registers this instance so GameOverButton and MainSceneController reach it through the
	    // Game singleton.
	    Singleton<Game>.Instance.GameController = this;
	    StandardEventsModels.LoadSubscriptionModel(gameObject, SubscriptionModel.AWAKE_DESTROY,
	        new GlobalGameEventListener<MoveGateEvent>(onMoveGateEvent));
        BigCreep.HideDefences();
    }

	private void FixedUpdate()
	{
        if (Singleton<Game>.Instance.IsStartedAndNotPaused && !SpawnLocked)
	    {
	        float delta = Singleton<TimeManager>.Instance.GetFixedDeltaTime();
            // Conditions and spawning only advance once the teaching storyline has ended, on any
            // level other than 0, or in Help mode; on level 0 during teaching both stay frozen.
            if (Singleton<TeachingStorylineManager>.Instance.IsEnded() || 
                SharedPlayer.CurrentLevel != 0 || 
                Singleton<Game>.Instance.GameMode == GameMode.Help)
            {
                CurrentWave.UpdateCondition(delta);
                CurrentTeachingWave.UpdateCondition(delta);
            }

            // Loss is checked every tick even while conditions are frozen, so a Done reported by
            // the wave ends the session before any spawning this step.
            DoneType doneType = CurrentWave.DoneType();
	        if (doneType == DoneType.Done)
	        {
	            SetSessionState(SessionState.Ended, false);
	            return;
	        }

	        if (Singleton<TeachingStorylineManager>.Instance.IsEnded() || SharedPlayer.CurrentLevel != 0 || Singleton<Game>.Instance.GameMode == GameMode.Help)
	        {
                // The teaching wave spawns first and the main wave only takes over once the
                // teaching wave reports done, so at most one of them spawns per step.
                if (!CurrentTeachingWave.IsDone())
                {
                    CurrentTeachingWave.UpdateSpawn(delta);
                }
                else
                {
                    CurrentWave.UpdateSpawn(delta);
                }
            }
            
	    }
	}

    private void onMoveGateEvent(MoveGateEvent e)
    {
        // Raised before the running check, so teaching listeners see presses even while paused;
        // the defence only rotates in a running session.
        GlobalEventManager.Instance.Raise(_teachingClickEvent);
        if (Singleton<Game>.Instance.IsStartedAndNotPaused)
        {
            BigCreep.RotateDefence();
        }
    }

    public bool SpawnLocked
    {
        get { return _spawnLocked; }
        set { _spawnLocked = value; }
    }

	/// <summary>
	/// A fresh game (isContinue false) zeroes stars, coins and statistics, releases creeps and
	/// builds new waves from the current level; a continue keeps all of that and only resets the
	/// main wave's conditions. Both paths unlock spawning and end in Prepare, which pauses until
	/// StartGame.
	/// </summary>
	public void PrepareGame(bool isContinue = false)
	{
	    SpawnLocked = false;
        BigCreep.PrepareGame();
		BackgroundController.Change(1, 1);

	    if (!isContinue)
	    {
	        foreach (var starsCollection in WaveView.StarsCollections)
	        {
	            starsCollection.SetValue(0);
	        }

            Singleton<Game>.Instance.CurrentCoins = 0;
	        Singleton<Game>.Instance.BeatSomebody = false;
            Singleton<Game>.Instance.CurrentStarsCount = 0;
            Singleton<Game>.Instance.SavedStatistic.Clear();
            Singleton<Game>.Instance.SessionStatistic.Clear();
	        Singleton<Game>.Instance.FriendScoresManager.UpdateClosestFriend(1);

            // Creeps are released before the new waves exist so no pooled creep from the last
            // session stays on screen.
            SpawnController.ReleaseAllCreeps();
            CurrentWave = PrefabSingleton<LevelsController, LevelsController.PrefabPath>.Instance.CurrentWaveTemplate.CreateWave(WaveView);
	        CurrentTeachingWave = new TeachingWave(PrefabSingleton<LevelsController, LevelsController.PrefabPath>.Instance.CurrentLevelTemplate.TeachingWaveTemplates, WaveView.TeachingWaveConditionView);

            ClosestFriend.LastSessionResult.Score = Singleton<Game>.Instance.Player.DaylyRecored;

            // Recording starts only on a fresh game; a continue leaves any running recording
            // alone.
            if (Everyplay.IsRecordingSupported() && Everyplay.IsReadyForRecording())
                {
                    DebugController.Log("Start recording");
                    Everyplay.StartRecording();
                }
            
	    }
	    else
	    {
            CurrentWave.ResetConditions();
	    }

        BoostersMenu.PrepareGame(false);
        SetSessionState(SessionState.Prepare, false, isContinue);
	}

	public void StartGame()
	{
        SetSessionState(SessionState.Started, false);
	}

	public void SetPause(bool value)
	{
		// The flag is stored first, so the recording checks below read the new value.
		Singleton<Game>.Instance.IsPaused = value;

	    if (Singleton<Game>.Instance.IsPaused)
	    {
            if (Everyplay.IsRecording())
            {
                DebugController.Log("Pause recording");
                Everyplay.PauseRecording();
            }
	    }

        if (!Singleton<Game>.Instance.IsPaused)
        {
            if (Everyplay.IsPaused())
            {
                DebugController.Log("Resume recording");
                Everyplay.ResumeRecording();
            }
        }


        SpawnController.Lock(value);
		BigCreep.SetPause(value);
        // The teaching hand is only paused when a TeachingTriggersController exists.
        if (TeachingTriggersController.Instance != null)
        {
            TeachingTriggersController.Instance.Hand.SetPause(value);
        }
    }

	public void SetSessionState(SessionState state, bool force, bool isContinue = false)
	{
        // The state is stored before the event is raised, so listeners reading Game see the new
        // state.
        Singleton<Game>.Instance.SessionState = state;
        GlobalEventManager.Instance.Raise(new SessionStateChangedEvent(Singleton<Game>.Instance.SessionState));
	    // Every state but Started pauses: Prepare and Ended lock spawning, Started unlocks it.
	    SetPause(state != SessionState.Started);
	    Singleton<SubsceneManager>.Instance.FireSubsceneEvent(
	        "SetSessionStateEvent",
	        new GameOverPanelSubsceneContext { Force = force, IsContinue = isContinue},
	        MainSceneSubscenes.GameOverPanel);

        Singleton<SubsceneManager>.Instance.FireSubsceneEvent("SetSessionState", new TopPanelSubsceneContext(), MainSceneSubscenes.MainSceneTopPanel);

        switch (state)
	    {
	        // Only Ended has extra handling; other states just get the common steps above.
	        case SessionState.Ended:
                if (Everyplay.IsRecording())
                {
                    DebugController.Log("Stop recording");
                    Everyplay.StopRecording();
                }

                // A forced end, such as the one from the game-over button, and Help mode both skip
                // the end sound.
                if (!force && Singleton<Game>.Instance.GameMode != GameMode.Help) UIAudioPlayer.Instance.PlaySound("GameEnd");
	            if (Singleton<Game>.Instance.Player.IsFirstGame) Singleton<Game>.Instance.Player.IsFirstGame = false;
	            Singleton<TeachingStorylineManager>.Instance.Clear();
	            break;
	    }
	}

	public void IncrementCoins(int incCoins)
    {
        // CoinsCount keeps the running total while CurrentCoins is the session count that
        // PrepareGame zeroes; adding 5 raises both by 5.
        Singleton<Game>.Instance.CoinsCount += incCoins;
        Singleton<Game>.Instance.CurrentCoins += incCoins;
    }
    /// <summary>
    /// Builds one fade per pool, in PoolsDic order: each fades the pool's taken creeps to alpha 0
    /// linearly over duration, then releases the whole pool, while smash effects are hidden at
    /// once. The composite is already playing when returned, and with no pools it holds no items.
    /// </summary>
    public ISyncScenarioItem HideCreeps(float duration)
    {
        ISyncScenarioItem[] items = new ISyncScenarioItem[SpawnController.PoolsDic.Count];
        int i = 0;
        foreach (var pool in SpawnController.PoolsDic.Values)
        {
            foreach (var creep in pool.GetTakenSlots())
            {
                if (creep.Smash != null) creep.Smash.Hide();
            }
            items[i] = new SyncScenario(
                        new AlphaTween(pool.GetTakenSlots(), 0, duration, TweenPerformer.Linear),
                        new ActionScenarioItem(pool.ReleaseAll)
                        );
            i++;
        }

        return new CompositeItem(items).PlayAndReturnSelf();
    }
    public ISyncScenarioItem HideDefence(float duration)
    {
        // Both defences hide at once, while only the current group's rect fades over duration.
        BigCreep.BombDisposableDefence.Hide(false);
        BigCreep.BombDefence.Hide();
        return AlphaTween.Play(BigCreep.CurrentGroup.Rect, 0, duration);
    }
}
