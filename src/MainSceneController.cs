/*
 * Drives the main game scene: it names the external screens and subscene prefabs to load, plays
 * the menu track when ready, and before showing hands the start and game-over screens plus itself
 * to CreepSceneLoader. As an ICreepScene it is shown and hidden by that loader. BeforeShow
 * prepares a fresh game and waits for the overlay to fade out, and AfterShowBlocked switches to
 * gameplay music, shows the boosters menu outside level-0 teaching and then starts the game.
 * BeforeHide fades the boosters menu, creeps and defence together before turning the level's other
 * objects back on.
 */
using System.Collections;
using System.Collections.Generic;
using ArgoFramework;
using Assets.ArgoFramework.Scripts.Core.Audio;
using Assets.ArgoFramework.Scripts.Core.Events.Impl.GlobalEvents;
using Assets.ArgoFramework.Scripts.Core.Singletons;
using Assets.ArgoFramework.Scripts.Core.SyncCodes;
using Assets.Scripts.CommonImpl.Analytics;
using Assets.Scripts.CommonImpl.Ads;
using Assets.Scripts.CommonImpl.Notifications;
using Assets.Scripts.CommonImpl.Players;
using Assets.Scripts.CommonImpl.Storyline;
using Assets.Scripts.Scenes;
using Assets.Scripts.Scenes.CreepSceneLoaders;
using Assets.Scripts.Scenes.Levels;
using Assets.Scripts.Scenes.MainScene.Boosters;
using Assets.Scripts.Tracking;
using UnityEngine;

/// <summary>
/// Subscene names that GameController passes to SubsceneManager when the session state changes.
/// </summary>
public class MainSceneSubscenes
{
    public const string MainSceneTopPanel = "MainSceneTopPanel";
    public const string GameOverPanel = "GameOverPanel";
}

public class MainSceneContext
{
}

public class MainSceneController : SceneController<MainSceneContext>, ILogContext, ICreepScene
{
    public List<Subscene> Subscenes;
    public List<GameObject> Content;
    public Tracker Tracker;
    public CameraDirection CameraDirection;
    /// <summary>
    /// Applied to the background before the scene shows; z stays at 1 so only the on-screen size
    /// grows.
    /// </summary>
    private readonly Vector3 _baskScale = new Vector3(1.25f, 1.25f, 1f);

    protected override List<string> getExternalScenes()
    {
        var scenes = new List<string>();
        scenes.Add(CreepsExternalScenes.ExternalStartScreen);
        scenes.Add(CreepsExternalScenes.ExternalGameOverScreen);
        return scenes;
    }

    protected override List<Subscene> getSubscenes()
    {
        return Subscenes;
    }

    protected override List<string> getExternalSubscenes()
    {
        var scenes = new List<string>();
        scenes.Add("Prefabs/Subscenes/SettingsRoot");
        scenes.Add("Prefabs/Subscenes/BuyLevelRoot");
        scenes.Add("Prefabs/Subscenes/BoosterGiftRoot");
        scenes.Add("Prefabs/Subscenes/NewVersionRoot");
        scenes.Add("Prefabs/Subscenes/NewPlanetRoot");
        scenes.Add("Prefabs/Subscenes/RegisterNotificationsRoot");
        return scenes;
    }

    protected override MainSceneContext getSceneContext()
    {
        return new MainSceneContext();
    }

    public override string GetSceneName()
    {
        return "MainScene";
    }

    protected override IEnumerator onSceneReady(MainSceneContext context)
    {
        PrefabSingleton<CreepsAudio, CreepsAudio.CreepsAudioSingletonPrefabPath>.Instance.ChangeCurrentTrack("MenuTheme", 1f);
        yield break;
    }

    protected override IEnumerator onBeforeSceneShow(MainSceneContext context)
    {
        // The loader starts on the Start screen; the explicit casts throw if an external screen is
        // not an ICreepScene.
        CreepSceneLoader.Instance.Initialize(CreepSceneName.Start, 
            Tracker, 
            (ICreepScene)Singleton<ExternalScenesManager>.Instance.GetExternalScene(CreepsExternalScenes.ExternalStartScreen),
            (ICreepScene)Singleton<ExternalScenesManager>.Instance.GetExternalScene(CreepsExternalScenes.ExternalGameOverScreen),
            this);

        Singleton<Game>.Instance.GameController.BackgroundController.transform.localScale = _baskScale;

        yield break;
    }

    protected override IEnumerator onAfterSceneShow(MainSceneContext context)
    {
        CreepSceneLoader.Instance.OnAfterShow();
		PrefabSingleton<LevelsController, LevelsController.PrefabPath>.Instance.CurrentPlanet.StartRotate();

        yield break;
    }

    protected override IEnumerator onBeforeSceneUnload(string newScenName)
    {
        yield break;
    }

    public IEnumerator AfterShowUnblocked(object context)
    {
        yield break;
    }

    public void AfterFirstShow()
    {
    }

    IEnumerator ICreepScene.BeforeHide(object context)
    {
        BoostersMenu boostersMenu = Singleton<Game>.Instance.GameController.BoostersMenu;
        // All three fades are started before waiting, so they run side by side for 0.2 seconds and
        // the coroutine resumes once all are done.
        yield return this.WaitOperations(boostersMenu.HideScenario().PlayAndReturnSelf(),
             Singleton<Game>.Instance.GameController.HideCreeps(.2f),
             Singleton<Game>.Instance.GameController.HideDefence(.2f));

        // Re-enables the level's other objects that BeforeShow turned off.
        PrefabSingleton<LevelsController, LevelsController.PrefabPath>.Instance.SetActiveOther(true);
    }

    IEnumerator ICreepScene.AfterHide(object context)
    {
        PrefabSingleton<CreepsAudio, CreepsAudio.CreepsAudioSingletonPrefabPath>.Instance.ChangeCurrentTrack("MenuTheme", 1f);
        yield break;
    }

    IEnumerator ICreepScene.BeforeShow(object context)
    {
        // Sessions are only counted in Infinity mode, keyed by the current level.
        if (Singleton<Game>.Instance.GameMode == GameMode.Infinity)
            Singleton<SessionsChecker>.Instance.Increment(SharedPlayer.CurrentLevel);

        PrefabSingleton<LevelsController, LevelsController.PrefabPath>.Instance.SetActiveOther(false);
        // Called with isContinue false, so each show begins a fresh game.
        Singleton<Game>.Instance.GameController.PrepareGame();

        if (Singleton<Game>.Instance.GameController.OverlayController.IsShowing)
        {
            yield return Singleton<Game>.Instance.GameController.OverlayController.Hide();
        }

        yield break;
    }

    IEnumerator ICreepScene.AfterShowBlocked(object context)
    {
        PrefabSingleton<CreepsAudio, CreepsAudio.CreepsAudioSingletonPrefabPath>.Instance.ChangeToGameplayTrack();

        BoostersMenu boostersMenu = Singleton<Game>.Instance.GameController.BoostersMenu;

        // The same teaching gate as GameController's fixed step: on level 0 during teaching the
        // boosters menu is not shown.
        if (Singleton<TeachingStorylineManager>.Instance.IsEnded() || 
            SharedPlayer.CurrentLevel != 0 || 
            Singleton<Game>.Instance.GameMode == GameMode.Help)
        {
            yield return this.WaitOperations(boostersMenu.ShowScenario().PlayAndReturnSelf());
        }

        // Starting last unpauses the session only after the boosters menu has finished appearing.
        Singleton<Game>.Instance.GameController.StartGame();
    }

    public Vector3 PlanetScale
    {
        // Always unscaled for this scene.
        get { return Vector3.one; }
    }

    List<GameObject> ICreepScene.GetContent()
    {
        return Content;
    }

    public CreepSceneName Name
    {
        get { return CreepSceneName.Game; }
    }

    CameraDirection ICreepScene.CameraDirection
    {
        get { return CameraDirection; }
    }

    void ICreepScene.SetActive(bool value)
    {
        gameObject.SetActive(value);
    }
}
