/*
 * Drives the start screen where the player picks a level by swiping between planets. When the
 * scene is ready it subscribes to swipe, billing, version, carousel-motor and player events, then
 * shows the current level's score and stars. Each swipe plays a cached scenario: it blocks the UI,
 * fades the content out, moves the level controller to the neighbouring planet, fades the content
 * back in and unblocks. The loader's creep-scene hooks stop the animations before hiding, and when
 * the scene is shown with an int context they step planet by planet to that level. Every path ends
 * in changeLevel, the single refresh of the level-dependent UI.
 */
using System.Collections;
using System.Collections.Generic;

using ArgoFramework;

using Assets.ArgoFramework.Scripts.Core.Events.Core;
using Assets.ArgoFramework.Scripts.Core.Events.EventsModels;
using Assets.ArgoFramework.Scripts.Core.Events.Impl.AreaEvents;
using Assets.ArgoFramework.Scripts.Core.Helpers;
using Assets.ArgoFramework.Scripts.Core.Singletons;
using Assets.ArgoFramework.Scripts.Core.SyncCodes.SyncScenario.Implementations;
using Assets.ArgoFramework.Scripts.Core.SyncCodes.SyncScenario;
using Assets.ArgoFramework.Scripts.Core.SyncCodes;
using Assets.ArgoFramework.Scripts.Core.Tween.TweenObjects;
using Assets.ArgoFramework.Scripts.Core.Tween;
using Assets.ArgoFramework.Scripts.Core.Versification;

using Assets.Scripts.CommonImpl;
using Assets.Scripts.CommonImpl.Ads;
using Assets.Scripts.CommonImpl.Billing;
using Assets.Scripts.CommonImpl.Players.Statistics;
using Assets.Scripts.CommonImpl.Players;
using Assets.Scripts.CommonImpl.SocialPlatforms;
using Assets.Scripts.Scenes.CreepSceneLoaders;
using Assets.Scripts.Scenes.ExternalStartScreenScene;
using Assets.Scripts.Scenes.Levels.LevelDependents;
using Assets.Scripts.Scenes.MainScene.Subscenes.SelectSkinPanel;
using Assets.Scripts.Scenes.Levels;
using Assets.Scripts.Scenes;
using Assets.Scripts.Scenes.Stars;

using Carousel;

using UnityEngine;

[ExecuteInEditMode]
public class ExternalStartScreenSceneController : ExternalSceneController<ExternalStartScreenSceneContext>, ILogContext, ICreepScene
{
    #region Inspect variables
    /// <summary>
    /// The objects that setAlpha fades together, also handed to the scene loader through
    /// GetContent.
    /// </summary>
    public List<GameObject> Content;

    public ScoreController ScoreController;
    public StarsCollection StarsCollection;
    public UILabel AllStarsLabel;
    public NewVersionButtonController NewVersionButton;
    public List<AnimatableButton> AnimatableButtons;
    public LevelDependent[] LevelDependents;
    public List<DragCarousel> DragCarousels;
    public CameraDirection CameraDirection;
    /// <summary>
    /// Passed to MoveToLevel for each planet step, both in swipes and in the walk driven by the
    /// show context.
    /// </summary>
    public float MovingSpeed = 10f;
    private readonly List<Subscene> subscenes = new List<Subscene>();
    private readonly List<string> externalSubscenes = new List<string>();
    #endregion

    #region Realize
    IEnumerator ICreepScene.BeforeHide(object context)
    {
        // Score and button animations are stopped so none keep running while the scene is hidden.
        ScoreController.Stop();
        foreach (var animatableButton in AnimatableButtons)
            animatableButton.Stop();
        yield break;
    }

    IEnumerator ICreepScene.AfterHide(object context)
    {
        yield break;
    }

    IEnumerator ICreepScene.BeforeShow(object context)
    {
        Singleton<Game>.Instance.GameController.BackgroundController.ChangeToStartValue();

        // An int context means AfterShowBlocked will walk to that level and refresh there, so the
        // refresh is skipped here. Any other context, null included, refreshes the current level
        // now with changed set to false.
        var sceneContext = context as int?;
        if (sceneContext == null)
            changeLevel(SharedPlayer.CurrentLevel, false);

        ScoreController.GiftController.UpdateView(false);
        yield break;
    }

    IEnumerator ICreepScene.AfterShowBlocked(object context)
    {
        var sceneContext = context as int?;
        if (sceneContext != null)
        {
            // Steps one planet at a time from the current level toward the requested one, with
            // each index passed through RealLevel. The direction only compares the raw numbers.
            // For example, from current 2 to target 5 the steps are 3, 4 and 5, and end holds the
            // last planet reached.
            var start = SharedPlayer.CurrentLevel;
            var direction = 1;
            if (sceneContext.Value < SharedPlayer.CurrentLevel)
                direction = -1;

            // If the target already equals the current level, the loop body never runs and end
            // stays at the current level.
            var end = SharedPlayer.CurrentLevel;
            var target = PrefabSingleton<LevelsController, LevelsController.PrefabPath>.Instance.RealLevel(sceneContext.Value);
            for (var tmp = start; tmp != target; tmp = PrefabSingleton<LevelsController, LevelsController.PrefabPath>.Instance.RealLevel(direction + tmp))
            {
                end = PrefabSingleton<LevelsController, LevelsController.PrefabPath>.Instance.RealLevel(direction + tmp);
                // Each next planet is reset before the move, and the planet just left stops
                // rotating only after the move has finished.
                PrefabSingleton<LevelsController, LevelsController.PrefabPath>.Instance.Planets[end].RolbackToStartValue(0f);
                yield return PrefabSingleton<LevelsController, LevelsController.PrefabPath>.Instance.MoveToLevel(end, MovingSpeed);
                PrefabSingleton<LevelsController, LevelsController.PrefabPath>.Instance.Planets[start].StopRotate();
                start = end;
            }

            SharedPlayer.CurrentLevel = end;
            changeLevel(end);
            yield return this.WaitOperations(setAlpha(1));

            foreach (var animatableButton in AnimatableButtons)
                animatableButton.AnimateIfNeed();

            PrefabSingleton<LevelsController, LevelsController.PrefabPath>.Instance.CurrentPlanet.StartRotate();
        }

        // This runs on every show, so the buttons are asked to animate again even when the walk
        // above has already done so.
        Singleton<Game>.Instance.GameMode = GameMode.Undefined;

        foreach (var animatableButton in AnimatableButtons)
            animatableButton.AnimateIfNeed();
    }

    List<GameObject> ICreepScene.GetContent()
    {
        return Content;
    }

    void ICreepScene.SetActive(bool value)
    {
        gameObject.SetActive(value);
    }

    CameraDirection ICreepScene.CameraDirection
    {
        get { return CameraDirection; }
    }
    #endregion

    #region Base
    public void MovePrev()
    {
        // The scenario is built on first use and the same object is replayed on later swipes.
        if (_movePrevScenario == null)
            _movePrevScenario = generateMoveScenario(-1);

        _movePrevScenario.Play();
    }

    public void MoveNext()
    {
        if (_moveNextScenario == null)
            _moveNextScenario = generateMoveScenario(1);

        _moveNextScenario.Play();
    }

    public override string GetSceneName()
    {
        return CreepsExternalScenes.ExternalStartScreen;
    }

    protected override List<Subscene> getSubscenes()
    {
        return subscenes;
    }

    protected override List<string> getExternalSubscenes()
    {
        return externalSubscenes;
    }

    protected override ExternalStartScreenSceneContext getSceneContext()
    {
        return new ExternalStartScreenSceneContext();
    }

    protected override IEnumerator onSceneReady()
    {
        // The swipe listener goes through a subscription model rather than +=, which is why
        // OnDestroy does not remove it as it does the handlers below.
        StandardEventsModels.LoadSubscriptionModel(gameObject, SubscriptionModel.AWAKE_DESTROY,
            new AreaGameEventListener<SwipeAreaEvent>("LevelSwipeArea", onLevelSwipe)
        );

        Singleton<CreepBillingManager>.Instance.LevelBuyed += onLevelBuyed;
        SettingsSingleton<AzureVersionLoader, AzureVersionLoader.Path>.Instance.VersionChanged += onVersionChanged;

        changeLevel(SharedPlayer.CurrentLevel);
        processGameOver();

        // Every drag carousel is given the level controller's single inertial motor, so dragging
        // any of them drives the same motor.
        for (var i = 0; i < DragCarousels.Count; i ++)
            DragCarousels[i].Carousel = PrefabSingleton<LevelsController, LevelsController.PrefabPath>.Instance.InertialMotor;

        PrefabSingleton<LevelsController, LevelsController.PrefabPath>.Instance.InertialMotor.OnStoppedMoving += onStoppedRotation;
        PrefabSingleton<LevelsController, LevelsController.PrefabPath>.Instance.InertialMotor.OnDragStarted += onStartRotation;

        Singleton<Game>.Instance.PlayerChanged += onPlayerChanged;
        // Each planet's material is validated against its index; onPlayerChanged repeats this when
        // the player changes.
        for (var i = 0; i < PrefabSingleton<LevelsController, LevelsController.PrefabPath>.Instance.Planets.Length; i++)
            PrefabSingleton<LevelsController, LevelsController.PrefabPath>.Instance.Planets[i].ValidateMaterial(i);

        yield break;
    }

    private void onVersionChanged()
    {
        // The event is ignored unless this scene is the loader's current one and a previous scene
        // is recorded.
        if (Equals(CreepSceneLoader.Instance.CurrentScene))
        {
            if (CreepSceneLoader.Instance.PrevScene != null)
                NewVersionButton.VerifyVersion();
        }
    }

    private void OnDestroy()
    {
        // At quit the singletons may already be gone.
        if (Singleton<CreepBillingManager>.Instance != null)
            Singleton<CreepBillingManager>.Instance.LevelBuyed -= onLevelBuyed;
        if (SettingsSingleton<AzureVersionLoader, AzureVersionLoader.Path>.Instance != null)
            SettingsSingleton<AzureVersionLoader, AzureVersionLoader.Path>.Instance.VersionChanged -= onVersionChanged;
        if (PrefabSingleton<LevelsController, LevelsController.PrefabPath>.Instance != null)
        {
            PrefabSingleton<LevelsController, LevelsController.PrefabPath>.Instance.InertialMotor.OnStoppedMoving -= onStoppedRotation;
            PrefabSingleton<LevelsController, LevelsController.PrefabPath>.Instance.InertialMotor.OnDragStarted -= onStartRotation;
        }
        if (Singleton<Game>.Instance != null)
            Singleton<Game>.Instance.PlayerChanged -= onPlayerChanged;
    }

    protected override IEnumerator show(ExternalStartScreenSceneContext context)
    {
        yield break;
    }

    protected override IEnumerator hide(ExternalStartScreenSceneContext context)
    {
        yield break;
    }
    #endregion

    #region Api
    public void AfterFirstShow()
    {
        StartCoroutine(afterFirstShowCoroutine());
    }

    private IEnumerator afterFirstShowCoroutine()
    {
        yield return Singleton<CreepSocialManager>.Instance.Authorize(false, true);
        foreach (var animatableButton in AnimatableButtons)
            animatableButton.AnimateIfNeed();

        // A gift take is attempted only when VerifyVersion returns false. AfterShowUnblocked does
        // the same check but passes the two flags the other way round.
        if (!NewVersionButton.VerifyVersion())
            ScoreController.GiftController.OnTakeClick(false, true, null);

        // Runs after authorization has finished, because the coroutine waits on Authorize first.
        Singleton<CreepAdsManager>.Instance.ShowGoogleAdsBanner(false);
    }

    public IEnumerator AfterShowUnblocked(object context)
    {
        if (!NewVersionButton.VerifyVersion())
            ScoreController.GiftController.OnTakeClick(true, false, null);

        yield break;
    }

    public Vector3 PlanetScale
    {
        get { return Vector3.one; }
    }

    public CreepSceneName Name
    {
        get { return CreepSceneName.Start; }
    }
    #endregion

    #region Handlers
    static void onStartRotation()
    {
        // While the player does not satisfy the current level, the motor gets Press(false) and the
        // method returns, leaving the planet's rotation alone. Otherwise the current planet stops
        // rotating for the drag.
        if (!Singleton<Game>.Instance.Player.IsSatisfy(SharedPlayer.CurrentLevel))
        {
            PrefabSingleton<LevelsController, LevelsController.PrefabPath>.Instance.InertialMotor.Press(false);
            return;
        }

        PrefabSingleton<LevelsController, LevelsController.PrefabPath>.Instance.CurrentPlanet.StopRotate();
    }

    static void onStoppedRotation()
    {
        // The planet resumes rotating through a deferred start once the motor comes to rest.
        PrefabSingleton<LevelsController, LevelsController.PrefabPath>.Instance.CurrentPlanet.DeferredStartRotate();
    }

    void onLevelSwipe(SwipeAreaEvent e)
    {
        var state = e.GetState();
        switch (state)
        {
            // Only the end of a swipe acts. A positive x delta moves to the previous level, and
            // zero or a negative delta moves to the next.
            case SwipeTouchEventType.END:
                if (e.GetDelta().x > 0)
                    MovePrev();
                else
                    MoveNext();
                break;
        }
    }

    void onLevelBuyed(int level)
    {
        // Only a purchase of the level on screen refreshes the view and restarts its planet's
        // rotation.
        if (level == SharedPlayer.CurrentLevel)
        {
            changeLevel(level);
            PrefabSingleton<LevelsController, LevelsController.PrefabPath>.Instance.CurrentPlanet.StartRotate();
        }
    }

    void onPlayerChanged(bool playerDataChanged)
    {
        // Player changes are ignored unless this scene is current.
        if (!Equals(CreepSceneLoader.Instance.CurrentScene))
            return;

        for (var i = 0; i < PrefabSingleton<LevelsController, LevelsController.PrefabPath>.Instance.Planets.Length; i++)
            PrefabSingleton<LevelsController, LevelsController.PrefabPath>.Instance.Planets[i].ValidateMaterial(i);

        changeLevel(SharedPlayer.CurrentLevel);
    }
    #endregion

    #region Helpers
    private ISyncScenarioItem generateMoveScenario(int levelChange)
    {
        // The three steps run in order. The first blocks the UI, stops the animations and starts
        // the fade to zero without waiting for it. The dynamic item then builds a fresh swipeEnd
        // coroutine on each play, because an iterator that has finished cannot be replayed; this
        // is what lets the cached scenario run again. The last step unblocks the UI.
        return new SyncScenario(
            new ActionScenarioItem(() => {
                Singleton<InteractiveUIManager>.Instance.BlockUI();

                ScoreController.Stop();
                foreach (var animatableButton in AnimatableButtons)
                    animatableButton.Stop();

                setAlpha(0);
            }),
            new DynamicActionScenarioItem(() => {
                return new CoroutineScenarioItem(swipeEnd(levelChange), true);
            }),
            new ActionScenarioItem(() => {
                Singleton<InteractiveUIManager>.Instance.UnblockUI();
            })
        );
    }

    private void processGameOver()
    {
        // In Help mode the score, stars and star total are left untouched.
        if (Singleton<Game>.Instance.GameMode == GameMode.Help)
            return;

        // The score and the star display are taken from the player's stored result for the current
        // level, together with the gift progress.
        var gameOverStatistic = Singleton<Game>.Instance.Player.CurrentLevelResult;
        ScoreController.ChangeScore(
            gameOverStatistic[LevelStatisticKey.MaxCoins],
            Singleton<Game>.Instance.Player.GiftProgress.CurrentProgress,
            true
        );

        if (StarsCollection != null) {
            StarsCollection.SetValue(gameOverStatistic[LevelStatisticKey.StarsCount]);
        }

        AllStarsLabel.text = Singleton<Game>.Instance.Player.LevelResults.StarsSum.ToString();
    }

    private IEnumerator swipeEnd(int levelChange)
    {
        // startLevel is captured before the move so that the planet being left can be stopped once
        // the new one is reached.
        var startLevel = SharedPlayer.CurrentLevel;
        var nextLevel = PrefabSingleton<LevelsController, LevelsController.PrefabPath>.Instance.RealLevel(levelChange + startLevel);

        PrefabSingleton<LevelsController, LevelsController.PrefabPath>.Instance.Planets[nextLevel].RolbackToStartValue(0f);
        yield return PrefabSingleton<LevelsController, LevelsController.PrefabPath>.Instance.MoveToLevel(nextLevel, MovingSpeed);

        // changed is false only when RealLevel resolves the neighbour to the current level itself;
        // level dependents are then told that nothing changed.
        var changed = SharedPlayer.CurrentLevel != nextLevel;
        SharedPlayer.CurrentLevel = nextLevel;
        changeLevel(nextLevel, changed);
        // The new level's UI is refreshed while the content is still faded out, and only then is
        // it faded back in.
        yield return this.WaitOperations(setAlpha(1));

        foreach (var animatableButton in AnimatableButtons)
            animatableButton.AnimateIfNeed();

        PrefabSingleton<LevelsController, LevelsController.PrefabPath>.Instance.Planets[startLevel].StopRotate();
        PrefabSingleton<LevelsController, LevelsController.PrefabPath>.Instance.CurrentPlanet.StartRotate();
    }

    /// <summary>
    /// Notifies the level controller and every LevelDependent, recomputes the score and star totals
    /// and reverts the button changes. Drag carousels are enabled only while the player satisfies
    /// the level, so they cannot be dragged while IsSatisfy is false.
    /// </summary>
    private void changeLevel(int level, bool changed = true)
    {
        PrefabSingleton<LevelsController, LevelsController.PrefabPath>.Instance.OnLevelChanged(level);
        AllStarsLabel.text = Singleton<Game>.Instance.Player.LevelResults.StarsSum.ToString();
        foreach (var levelDependent in LevelDependents)
            levelDependent.OnLevelChanged(level, changed);

        processGameOver();

        foreach (var animatableButton in AnimatableButtons)
            animatableButton.RevertChanges();

        foreach (var dragCarousel in DragCarousels)
            dragCarousel.enabled = Singleton<Game>.Instance.Player.IsSatisfy(level);
    }

    private ISyncScenarioItem setAlpha(float endValue)
    {
        // Fades every Content object linearly with 0.2f. The returned item lets callers wait for
        // the fade through WaitOperations or ignore it.
        return AlphaTween.Play(Content, endValue, 0.2f, EaseType.Linear, TweenEndValueType.To);
    }
    #endregion

    #region Fields
    /// <summary>
    /// Built lazily by MovePrev and MoveNext, one for each direction, and kept for the life of the
    /// controller.
    /// </summary>
    private ISyncScenarioItem _movePrevScenario;
    private ISyncScenarioItem _moveNextScenario;
    #endregion
}
