/*
 * Builds MainScene's game part in code and drives it frame by frame to test whole play journeys: a
 * level, boosters, pause and resume, help mode, the tutorial and game over. PlayScene fills
 * component fields directly, or by reflection where they aren't public, while Root is inactive,
 * and activates everything at once. Tests call Start, then advance with GameBoot.Frames, Tap, or
 * Play, which taps like a player when a creep would meet the rings wrongly. Dispose ends the
 * session, destroys the scene and puts back the game's controller, level, mode, tracker and
 * loader. It also strips event handlers left by destroyed objects. Tests save the player data they
 * change and restore it in finally.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Assets.ArgoFramework.Scripts.Core.Events.Impl.GlobalEvents;
using Assets.ArgoFramework.Scripts.Core.IoC;
using Assets.ArgoFramework.Scripts.Core.Singletons;
using Assets.ArgoFramework.Scripts.Core.Storyline;
using Assets.Scripts.CommonImpl.Billing;
using Assets.Scripts.CommonImpl.Players;
using Assets.Scripts.CommonImpl.Players.Statistics;
using Assets.Scripts.Scenes.MainScene.Subscenes.GameOverPanel;
using Assets.Scripts.CommonImpl.Storyline;
using Assets.Scripts.Scenes.Levels.Waves;
using Assets.Scripts.CommonImpl.SocialPlatforms;
using Assets.Scripts.CommonImpl.Subscenes;
using Assets.Scripts.Scenes;
using Assets.Scripts.Scenes.Levels;
using Assets.Scripts.Scenes.Levels.Waves.Conditions.Creeps;
using Assets.Scripts.Scenes.Levels.Waves.Conditions.Help;
using Assets.Scripts.Scenes.Levels.Waves.Conditions.Teaching;
using Assets.Scripts.Scenes.Levels.Waves.Conditions.Teaching.Prototype;
using Assets.Scripts.Scenes.Levels.Waves.SpawnStrategies.Boosters;
using Assets.Scripts.Scenes.Levels.Waves.SpawnStrategies.WaveStrategies;
using Assets.Scripts.Scenes.MainScene.Teaching;
using Assets.Scripts.Scenes.MainScene;
using Assets.Scripts.Scenes.MainScene.Boosters;
using Assets.Scripts.Scenes.MainScene.Catching.Defences;
using Assets.Scripts.Scenes.MainScene.Creeps;
using Assets.Scripts.Scenes.MainScene.Creeps.CreepTypes;
using Assets.Scripts.Scenes.MainScene.Creeps.Pools;
using Assets.Scripts.Scenes.Stars;
using Assets.Scripts.Scenes.CreepSceneLoaders;
using Assets.Scripts.Scenes.ExternalGameOverScene;
using Assets.Scripts.Scenes.ExternalGameOverScene.Borders;
using Assets.Scripts.Scenes.ExternalStartScreenScene;
using Assets.Scripts.Scenes.Levels.LevelDependents;
using Assets.Scripts.Scenes.MainScene.Subscenes.SelectSkinPanel;
using Assets.Scripts.CommonUIImpl.Buttons;
using Assets.ArgoFramework.Scripts.Core.Helpers;
using Assets.ArgoFramework.Scripts.Core.Versification;
using Assets.Scripts.Tracking;
using UnityEngine;
using UnityEngine.Internal;
using Xunit;

/// <summary>
/// The Game part of MainScene as its scene file would hold it: the GameController with the big creep (one defence
/// group per layout: 1-4 rings at radius 2.5 round the current planet's catcher, each as wide as the gap after it,
/// turned by one ring a tap), the creep pools (spawn radius 4), boosters, pause, wave view, teaching hand and
/// triggers, and background. Dispose ends the session as the game does and destroys it all.
/// </summary>
public sealed class PlayScene : IDisposable
{
    /// <summary>
    /// Every defence ring sits at RingRadius and creeps appear at SpawnRadius. Play measures creep
    /// distances against RingRadius.
    /// </summary>
    public const float RingRadius = 2.5f, SpawnRadius = 4f;
    public readonly GameObject Root;
    public readonly GameController Controller;
    /// <summary>
    /// The game's controller, level and mode from before this scene, put back by Dispose.
    /// </summary>
    private readonly GameController oldController;
    private readonly int oldLevel;
    private readonly GameMode oldMode;
    /// <summary>
    /// True only when this scene supplied the level tracker, so that Dispose clears it again.
    /// </summary>
    private readonly bool setTracker;
    /// <summary>
    /// Set by Scenes; Dispose then clears the scene loader's static instance.
    /// </summary>
    private bool scenes;

    /// <summary>
    /// The level and mode are set before anything is built, because the catcher position read next
    /// comes from the current planet of that level.
    /// </summary>
    public PlayScene(int level = 2, GameMode mode = GameMode.Infinity)
    {
        GameBoot.Ensure();
        oldController = Game.Instance.GameController;
        oldLevel = SharedPlayer.CurrentLevel;
        oldMode = Game.Instance.GameMode;
        SharedPlayer.CurrentLevel = level;
        Game.Instance.GameMode = mode;
        var catcher = LevelsController.Instance.CurrentPlanet.CreepCatcher.transform;
        Root = new GameObject("MainScene");
        // Root stays inactive while it is built, so Unity calls no component's Awake or OnEnable
        // until every field below is set.
        Root.SetActive(false);
        var prefabs = Child(Root, "Prefabs");
        // Prefabs stays inactive, so the creep, star and score-widget templates under it never run
        // themselves.
        prefabs.SetActive(false);
        var ui = Child(Root, "UI");
        ui.AddComponent<UIRoot>();

        var content = Child(Root, "Content");
        // Content is centred on the planet's catcher, so the rings and spawn circle surround it.
        content.transform.position = catcher.position;
        var big = Child(content, "BigCreep").AddComponent<BigCreep>();
        big.ViewStep = 1;
        big.RotateSounds = new List<string> { "RingRotate0" };
        big.InRotateController = Child(ui, "InRotate").AddComponent<UIWidget>();
        big.DefencesGroupCollection = Child(big.gameObject, "Groups").AddComponent<DefencesGroupCollection>();
        // One group for each DefencesGroupType value, in enum order, so DefencesGroups[0] is the
        // first layout.
        big.DefencesGroupCollection.DefencesGroups = Enum.GetValues(typeof(DefencesGroupType)).Cast<DefencesGroupType>()
            .Select(type => Group(big.DefencesGroupCollection.gameObject, type)).ToList();
        big.BombDefence = Child(Child(big.gameObject, "Bomb"), "Defence").AddComponent<BombDefence>();
        // The bomb defence is a full sphere collider at the ring radius, with no views.
        big.BombDefence.gameObject.AddComponent<SphereCollider>().radius = RingRadius;
        big.BombDefence.Views = new DefenceView[0];
        // A full circle 0.8 outside the rings, in 12 parts 30° apart.
        big.BombDisposableDefence = Defence<CreepBombDisposableDefence>(big.gameObject, "BombDisposable", 0, 360, RingRadius + 0.8f, 30);
        big.BombDisposableDefence.View = big.BombDisposableDefence.gameObject.AddComponent<UIWidget>();

        var spawn = Child(content, "Spawn").AddComponent<SpawnController>();
        spawn.Radius = SpawnRadius;
        // Set reaches fields by reflection through the type and its base types, public or not.
        Set(spawn, "smashPools", new SmashPool[0]);
        // One pool per creep type; the Fighter type uses the NLO creep class.
        Set(spawn, "pools", new[]
        {
            Pool<Meteor>(spawn, prefabs, CreepType.Meteor), Pool<SpaceShip>(spawn, prefabs, CreepType.SpaceShip),
            Pool<NLO>(spawn, prefabs, CreepType.Fighter), Pool<Rocket>(spawn, prefabs, CreepType.Rocket),
        });

        var back = Child(ui, "Back").AddComponent<BackgroundController>();
        back.Texture = back.gameObject.AddComponent<UITexture>();
        back.Texture.material = new Material((Shader)null);
        back.StarsPositions = new[] { Vector3.zero };
        back.BackStars = Child(back.gameObject, "Stars").AddComponent<BackStarPool>();
        back.BackStars.InitialPoolSize = 2;
        back.BackStars.SlotsContainer = back.BackStars.gameObject;
        back.BackStars.SlotPrefab = Child(prefabs, "Star").AddComponent<BackStar>();

        // Hidden stays inactive: the boosters menu and friend widget hung under it never run,
        // while the booster buttons themselves sit under UI.
        var hidden = Child(Root, "Hidden");
        hidden.SetActive(false);
        var stars = Child(ui, "Stars").AddComponent<StarsCollection>();
        // Three stars, each showing star_on when scored and star_off otherwise.
        stars.Stars = Enumerable.Range(0, 3).Select(i =>
        {
            var star = Child(stars.gameObject, "Star" + i).AddComponent<Star>();
            star.Sprite = star.gameObject.AddComponent<UISprite>();
            star.ScoredStar = new StarState { SpriteName = "star_on" };
            star.NotScoredStar = new StarState { SpriteName = "star_off" };
            return star;
        }).ToList();
        var help = Child(ui, "Help").AddComponent<HelpWaveConditionView>();
        help.Label = help.gameObject.AddComponent<UILabel>();
        help.Hand = Child(help.gameObject, "Hand").AddComponent<Hand>();
        help.Hand.HandSprite = help.Hand.gameObject.AddComponent<UISprite>();
        help.Hand.ClickWave = new Hand.Wave { Sprites = new List<UISprite> { Child(help.Hand.gameObject, "Wave").AddComponent<UISprite>() } };
        // Each tap position lies on the x axis at the booster type's numeric value, so the three
        // positions differ.
        help.Hand.TapPositions = new[] { BoosterType.Undefined, BoosterType.Defence, BoosterType.BombDefence }
            .Select(type => new Hand.TapPosition { BoosterType = type, Position = Vector3.right * (int)type }).ToList();
        var hand = Child(ui, "TeachingHand").AddComponent<TeachingHand>();
        TeachingLabel = Child(hand.gameObject, "Label").AddComponent<UILabel>();
        Set(hand, "label", TeachingLabel);
        Set(hand, "handSprite", hand.gameObject.AddComponent<UISprite>());
        Set(hand, "clickWave", new Assets.Scripts.Scenes.Levels.Waves.Conditions.Teaching.Prototype.Wave { Sprites = new List<UISprite>() });
        // The teaching hand uses the Prototype TapPosition type, so the help hand's positions are
        // copied over field by field.
        Set(hand, "tapPositions", help.Hand.TapPositions.Select(p => new TapPosition { BoosterType = p.BoosterType, Position = p.Position }).ToList());
        var triggers = Child(ui, "Triggers").AddComponent<TeachingTriggersController>();
        triggers.Hand = hand;
        // Index i sets both traits: odd indices cover the gap and even ones the ring, and the
        // first two bands sit at 3.3 while the critical two sit at 2.4. All four are built on the
        // first group.
        var names = new[] { "correctTriggers", "incorrectTriggers", "criticalCorrectTriggers", "criticalIncorrectTriggers" };
        for (var i = 0; i < names.Length; i++)
        {
            var container = Child(triggers.gameObject, names[i]).AddComponent<TriggerContainer>();
            Set(container, "triggers", Triggers(big.DefencesGroupCollection.DefencesGroups[0], i % 2 == 1, i < 2 ? 3.3f : 2.4f));
            Set(triggers, names[i], container);
        }
        var teaching = Child(ui, "Teaching").AddComponent<TeachingWaveConditionView>();
        teaching.Label = teaching.gameObject.AddComponent<UILabel>();
        teaching.Locker = teaching.gameObject.AddComponent<BoxCollider>();

        Controller = Child(Root, "Game").AddComponent<GameController>();
        Controller.BigCreep = big;
        Controller.SpawnController = spawn;
        Controller.BackgroundController = back;
        Controller.BoostersMenu = Child(hidden, "Boosters").AddComponent<BoostersMenu>();
        // Pause must exist before the boosters at the call below, because Booster<T> hands it to
        // each of them.
        Pause = Child(ui, "Pause").AddComponent<PauseController>();
        Pause.PauseTrueBatton = Child(Pause.gameObject, "Button").AddComponent<UIWidget>();
        Pause.PauseTimerLabel = Child(Pause.gameObject, "Timer").AddComponent<UILabel>();
        // PauseTime 3 is the resume countdown that J13 counts in frames while the timer label
        // shows.
        Pause.PauseTime = 3;
        Pause.SoundOnSecond = "ScoresTickSingle";
        Pause.HideOnShow = new List<UIRect>();
        // Only the Defence and BombDefence boosters exist, so Booster(type) finds just these two.
        Controller.BoostersMenu.Boosters = new List<BoosterBase> { Booster<DisposableDefensesBooster>(ui), Booster<BombDisposableDefenseBooster>(ui) };
        Controller.ClosestFriend = Child(hidden, "Friend").AddComponent<ClosestFriendScoreWidget>();
        Controller.ScreenShotCameras = new[] { Child(Root, "Camera").AddComponent<Camera>() };
        Controller.WaveView = new Assets.Scripts.Scenes.Levels.Waves.WaveView
        {
            StarsCollections = new List<StarsCollection> { stars },
            CreepConditionViews = Enumerable.Range(0, 2).Select(i =>
            {
                var view = Child(ui, "Condition" + i).AddComponent<CreepConditionView>();
                view.Icon = view.gameObject.AddComponent<UISprite>();
                view.Label = Child(view.gameObject, "Label").AddComponent<UILabel>();
                return view;
            }).ToList(),
            HelpWaveConditionView = help,
            TeachingWaveConditionView = teaching,
        };
        // Activating Root runs the Awake and OnEnable of everything built above in one go.
        Root.SetActive(true);
        // An existing tracker is left alone; only one made here is recorded for Dispose to clear.
        if (LevelsController.Instance.Tracker == null)
        {
            var tracker = Child(Root, "Tracker").AddComponent<Tracker>();
            tracker.ContentToCenter = content;
            // The tracker is placed 10 units behind the catcher along -z.
            tracker.transform.position = catcher.position + Vector3.back * 10;
            setTracker = true;
            LevelsController.Instance.Tracker = tracker;
        }
    }

    /// <summary>
    /// Assigned in the constructor, which reads them while building.
    /// </summary>
    public readonly PauseController Pause;
    public readonly UILabel TeachingLabel;

    public BigCreep Big { get { return Controller.BigCreep; } }

    /// <summary>
    /// First throws when no booster has the type, so only Defence and BombDefence can be asked for.
    /// </summary>
    public BoosterBase Booster(BoosterType type)
    {
        return Controller.BoostersMenu.Boosters.First(b => b.BoosterType == type);
    }

    /// <summary>The creeps in flight.</summary>
    public IEnumerable<CreepBase> Creeps
    {
        // The taken slots of every pool, gathered again on each enumeration, so creeps released
        // meanwhile drop out.
        get { return Controller.SpawnController.PoolsDic.Values.SelectMany(p => p.GetTakenSlots()); }
    }

    /// <summary>The scene's game-over panel subscene (revive and rate popups), loaded with these popup prefabs; unload it after.</summary>
    public GameOverPanelSubsceneController GameOverPanel(params string[] popups)
    {
        // Both popups start inactive and are shown by the game. The panel is registered as the
        // GameOverPanel subscene together with any named popup prefabs.
        var panel = Child(Root, "GameOverPanel").AddComponent<GameOverPanelSubsceneController>();
        panel.Collider = panel.gameObject.AddComponent<BoxCollider>();
        panel.ShowingTime = 6;
        panel.PauseController = Pause;
        panel.ReviveController = Child(panel.gameObject, "Revive").AddComponent<ReviveController>();
        panel.ReviveController.Timer = panel.ReviveController.gameObject.AddComponent<UILabel>();
        panel.RateController = Child(panel.gameObject, "Rate").AddComponent<RateController>();
        panel.ReviveController.gameObject.SetActive(false);
        panel.RateController.gameObject.SetActive(false);
        Singleton<SubsceneManager>.Instance.LoadSubscenes(new List<Subscene> { new Subscene(MainSceneSubscenes.GameOverPanel, new List<UIPanel>(), new List<GameObject> { panel.gameObject }, new List<PopupDeclaration>()) }, popups);
        return panel;
    }

    /// <summary>
    /// MainScene's scene controller with the start and game-over overlays (as their scenes hold them), CreepSceneLoader
    /// set up on them as MainSceneController does, showing `current`; the game-over screen is returned.
    /// </summary>
    public ExternalGameOverSceneController Scenes(CreepSceneName current, out ExternalStartScreenSceneController start)
    {
        // The overlay is handed to the controller before the screens are built.
        var overlay = Child(Root, "Overlay").AddComponent<OverlayController>();
        overlay.Content = overlay.gameObject.AddComponent<UIWidget>();
        Controller.OverlayController = overlay;
        var main = Child(Root, "MainSceneController").AddComponent<MainSceneController>();
        main.Content = new List<GameObject> { Root.transform.Find("Content").gameObject };
        main.CameraDirection = new CameraDirection { Distance = 10 };
        // The start screen's score controller comes back through the same variable, which the
        // game-over screen's then overwrites, so only the game-over score gets its buttons, sounds
        // and leaderboard.
        start = Screen<ExternalStartScreenSceneController>(CreepsExternalScenes.ExternalStartScreen, out var score);
        start.LevelDependents = new LevelDependent[0];
        start.DragCarousels = new List<DragCarousel>();
        var end = Screen<ExternalGameOverSceneController>(CreepsExternalScenes.ExternalGameOverScreen, out score);
        score.Current = Score(score.gameObject, "Current");
        score.Best = Score(score.gameObject, "Best");
        score.SocreIncrements = new List<IncrementContext> { new IncrementContext { SoundType = "ScoresTickSingle", WaitTime = 0 } };
        score.MaxScoreNotReached = "ScoresFinal";
        score.MaxScoreReached = "ScoreHiscore";
        var board = Child(score.gameObject, "Leaderboard");
        // The leaderboard object stays inactive until all its fields are set, then is activated so
        // its components start with them filled.
        board.SetActive(false);
        var list = score.Leaderboard = board.AddComponent<LeaderboardListController>();
        var view = list.ScrollView = Child(board, "ScrollView").AddComponent<LeadearboadScrollView>();
        view.Height = 400;
        view.Interval = 100;
        view.MovableObject = Child(view.gameObject, "Movable").transform;
        view.DragCarousel = view.gameObject.AddComponent<DragCarousel>();
        view.DragCarousel.Carousel = view.gameObject.AddComponent<Carousel.InertialMotor>();
        view.TopBorder = Child(view.gameObject, "Top").AddComponent<TopBorder>();
        view.BottomBorder = Child(view.gameObject, "Bottom").AddComponent<BottomBorder>();
        // Both scroll borders trigger on the scroll view's own transform.
        view.TopBorder.Trigger = view.BottomBorder.Trigger = view.transform;
        // The score-row template is built under the inactive Prefabs object.
        var widget = list.userWidgetPrefab = Child(Root.transform.Find("Prefabs").gameObject, "UserScore").AddComponent<SocialUserScoreWidget>();
        var content = Child(widget.gameObject, "Content").AddComponent<UIWidget>();
        content.height = 100;
        Set(widget, "content", content);
        var avatar = Child(content.gameObject, "Avatar").AddComponent<UITexture>();
        avatar.material = new Material((Shader)null);
        Set(widget, "avatar", avatar);
        foreach (var name in new[] { "userName", "score", "rank" })
        {
            Set(widget, name, Child(content.gameObject, name).AddComponent<UILabel>());
        }
        list.LoginButton = Child(board, "Login");
        list.TopButton = Child(board, "Top");
        list.InviteButton = Child(board, "Invite");
        var waiter = Child(board, "Waiter").AddComponent<RequestWaiterController>();
        waiter.Loader = waiter.gameObject.AddComponent<UIWidget>();
        Set(list, "requestWaiter", waiter);
        board.SetActive(true);
        // OnSceneReady is started by hand on the game-over screen before the loader is initialized
        // with the current scene.
        end.StartCoroutine(end.OnSceneReady());
        CreepSceneLoader.Instance.Initialize(current, LevelsController.Instance.Tracker, start, end, main);
        scenes = true;
        return end;
    }

    /// <summary>
    /// dynamic lets one method set the same-named members on both screen controller types. Each
    /// screen gets its own camera, menu, score controller and gift button.
    /// </summary>
    private T Screen<T>(string name, out ScoreController score) where T : MonoBehaviour
    {
        var screen = Child(Root, name);
        screen.AddComponent<Camera>();
        dynamic controller = Child(screen, "Controller").AddComponent<T>();
        controller.Content = new List<GameObject> { Child(screen, "Menu") };
        controller.AnimatableButtons = new List<AnimatableButton>();
        score = controller.ScoreController = Child(screen, "Score").AddComponent<ScoreController>();
        score.GiftController = StartScreenTests.GiftButton(screen);
        score.GiftController.gameObject.SetActive(true);
        controller.AllStarsLabel = Child(screen, "AllStars").AddComponent<UILabel>();
        controller.NewVersionButton = Child(screen, "NewVersion").AddComponent<NewVersionButtonController>();
        controller.CameraDirection = new CameraDirection { Distance = 10 };
        return controller;
    }

    /// <summary>
    /// The object is inactive while the button's parts are added and active again at the end, so
    /// its components start with Value and IconButton already set.
    /// </summary>
    private static ScoreButton Score(GameObject parent, string name)
    {
        var go = Child(parent, name);
        go.SetActive(false);
        var button = go.AddComponent<ScoreButton>();
        button.Widgets = new List<GameObject>();
        button.Value = Child(go, "Value").AddComponent<UILabel>();
        button.IconButton = go.AddComponent<IconButton>();
        button.IconButton.Icon = go.AddComponent<UISprite>();
        go.SetActive(true);
        return button;
    }

    /// <summary>
    /// PrepareGame has to run before StartGame.
    /// </summary>
    public void Start()
    {
        Controller.PrepareGame();
        Controller.StartGame();
    }

    /// <summary>
    /// Raises the event that the rings turn on, standing in for a screen tap.
    /// </summary>
    public static void Tap()
    {
        GlobalEventManager.Instance.Raise(new MoveGateEvent());
    }

    /// <summary>
    /// Whether the current layout's rings stand in the way of a creep at this place.
    /// </summary>
    public bool Covered(Vector3 position)
    {
        // Takes the creep's angle round the rings minus the group's turn and wraps it into [0,
        // 2·sector). The rings fill the first half of that span and the gaps the second. With
        // sector 90 and no turn, a creep at 100° gives 100, not below 90, so it is not covered.
        var offset = position - Big.transform.position;
        var sector = Sector(Big.CurrentGroup.GroupType);
        return Mathf.Repeat(Mathf.Atan2(offset.y, offset.x) * Mathf.Rad2Deg - Big.CurrentGroup.transform.eulerAngles.z, 2 * sector) < sector;
    }

    public bool Turning
    {
        // True while the group is more than half a degree away from a multiple of its sector, that
        // is, mid-turn. With sector 90, z = 90.3 gives 0.8 (settled); z = 45 gives 45.5 (turning).
        get { return Mathf.Repeat(Big.CurrentGroup.transform.eulerAngles.z + 0.5f, Sector(Big.CurrentGroup.GroupType)) > 1f; }
    }

    /// <summary>
    /// Plays as a player does: a tap whenever the next creep to reach the rings would meet them wrongly.
    /// </summary>
    private readonly Dictionary<CreepBase, float> last = new Dictionary<CreepBase, float>();

    /// <summary>
    /// Steps frames of 1/60 s until `seconds` are used up, the session leaves Started, or `until`
    /// returns true. Play(1f/60) runs exactly one frame, because the second check compares 1/60
    /// with itself.
    /// </summary>
    public void Play(float seconds, Func<bool> until = null)
    {
        // A creep counts as approaching when its distance to the ring and its change since last
        // frame differ in sign. At 3.5 after 3.6 the product is 1.0·(-0.1) < 0, inbound; at 1.0
        // after 0.9 it is (-1.5)·0.1 < 0, outbound. Creeps not seen last frame are skipped.
        for (var t = 0f; t < seconds && Game.Instance.SessionState == SessionState.Started && (until == null || !until()); t += 1f / 60)
        {
            // The creep nearest to the rings among those heading for them (inwards, or outwards as rockets fly).
            var next = Creeps.Where(c => c.IsMovingNow && last.ContainsKey(c) && (Distance(c) - RingRadius) * (Distance(c) - last[c]) < 0)
                .OrderBy(c => Mathf.Abs(Distance(c) - RingRadius)).FirstOrDefault();
            // Taps at most once per frame, only while the creep is 0.15 to 1.2 from the ring and
            // the rings have settled, and only when coverage disagrees with the template: catch
            // creeps need a ring, the others a gap.
            if (next != null && Mathf.Abs(Distance(next) - RingRadius) is > 0.15f and < 1.2f && !Turning
                && Covered(next.transform.position) != (next.SpawnStrategy.Template.PassingType == PassingType.Catch))
            {
                Tap();
            }
            // Last is rebuilt from the creeps in flight each frame, so released creeps leave it.
            last.Clear();
            foreach (var creep in Creeps)
            {
                last[creep] = Distance(creep);
            }
            GameBoot.Frames(1);
        }
    }

    /// <summary>
    /// Straight-line distance from the big creep's centre, the centre of every ring.
    /// </summary>
    public float Distance(CreepBase creep)
    {
        return (creep.transform.position - Big.transform.position).magnitude;
    }

    public void Dispose()
    {
        // Ends the session through the controller, as the game does, unless it already ended.
        if (Game.Instance.SessionState != SessionState.Ended)
        {
            Controller.SetSessionState(SessionState.Ended, true);
        }
        Controller.SpawnController.ReleaseAllCreeps();
        // Unity destroys the object at the end of the frame, so one frame runs before the saved
        // state is put back.
        UnityEngine.Object.Destroy(Root);
        GameBoot.Frames(1);
        Game.Instance.GameController = oldController;
        Game.Instance.GameMode = oldMode;
        SharedPlayer.CurrentLevel = oldLevel;
        // Long-lived objects, and the static events of CreepSocialManagerEventer, lose the
        // handlers that the destroyed scene objects had added.
        foreach (var source in new object[] { Singleton<ArgoApp>.Instance, Game.Instance, Singleton<CreepBillingManager>.Instance, Singleton<CreepSocialManager>.Instance, Game.Instance.FriendScoresManager,
            SettingsSingleton<AzureVersionLoader, AzureVersionLoader.Path>.Instance, typeof(CreepSocialManagerEventer) })
        {
            Unhook(source);
        }
        if (scenes)
        {
            // Sets the loader's private static instance field to null.
            typeof(CreepSceneLoader).GetField("instance", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
        }
        if (setTracker)
        {
            // Clears the tracker field on LevelsController only when this scene set it.
            Set(LevelsController.Instance, "_tracker", null);
        }
    }

    public static GameObject Child(GameObject parent, string name)
    {
        var go = new GameObject(name);
        // With worldPositionStays false the child starts at its parent's origin with no local
        // rotation or scale.
        go.transform.SetParent(parent.transform, false);
        return go;
    }

    public static void Set(object target, string field, object value)
    {
        // Walks up the base types, because GetField does not return private fields declared in a
        // base class. A name found nowhere throws MissingFieldException.
        for (var type = target.GetType(); type != null; type = type.BaseType)
        {
            var info = type.GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (info != null)
            {
                info.SetValue(target, value);
                return;
            }
        }
        throw new MissingFieldException(target.GetType().Name, field);
    }

    /// <summary>Degrees of one ring of the layout (and of the gap after it); a tap turns the rings by as much.</summary>
    public static int Sector(DefencesGroupType type)
    {
        // Type value 0 gives 180 (one ring), 1 gives 90 and 3 gives 45 (four rings).
        return 180 / ((int)type + 1);
    }

    /// <summary>Drops the handlers of destroyed scene objects from the events of a long-lived object.</summary>
    private static void Unhook(object source)
    {
        // A Type source stands for its static fields, any other object for its instance fields.
        // DeclaredOnly with the walk up the base types reads each field once.
        for (var type = source as Type ?? source.GetType(); type != null; type = type.BaseType)
        {
            foreach (var field in type.GetFields((source is Type ? BindingFlags.Static : BindingFlags.Instance) | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
            {
                if (field.GetValue(source) is Delegate handlers)
                {
                    // Keeps handlers whose target is not a Unity object or is one still alive;
                    // Unity's comparison treats destroyed objects as equal to null. Combining from
                    // null rebuilds the delegate, and the field becomes null when no handler
                    // remains.
                    field.SetValue(source, handlers.GetInvocationList()
                        .Where(h => !(h.Target is UnityEngine.Object o) || o != null).Aggregate((Delegate)null, Delegate.Combine));
                }
            }
        }
    }

    /// <summary>
    /// DelayLabel is the sprite whose fillAmount the booster tests read for its delay.
    /// </summary>
    private BoosterBase Booster<T>(GameObject ui) where T : BoosterBase
    {
        var booster = Child(ui, typeof(T).Name).AddComponent<T>();
        booster.CountObject = Child(booster.gameObject, "Count");
        booster.CountLabel = booster.CountObject.AddComponent<UILabel>();
        booster.PlusObject = Child(booster.gameObject, "Plus");
        booster.Collider = booster.gameObject.AddComponent<BoxCollider>();
        booster.DelayLabel = booster.gameObject.AddComponent<UISprite>();
        booster.PauseController = Pause;
        return booster;
    }

    private static DefencesGroup Group(GameObject parent, DefencesGroupType type)
    {
        var group = Child(parent, type.ToString()).AddComponent<DefencesGroup>();
        var sector = Sector(type);
        group.GroupType = type;
        group.RotationAngle = sector;
        group.Rect = group.gameObject.AddComponent<UIWidget>();
        group.Rigidbody = group.gameObject.AddComponent<Rigidbody>();
        // Type value + 1 rings, ring i from 2i·sector to (2i+1)·sector, so rings and gaps
        // alternate round the circle. With value 1 the rings cover 0–90° and 180–270°.
        group.Defences = Enumerable.Range(0, (int)type + 1)
            .Select(i => (CreepDefence)Defence<CreepDefence>(group.gameObject, "Ring" + i, 2 * i * sector, (2 * i + 1) * sector, RingRadius, 15)).ToArray();
        var view = Child(group.Defences[0].gameObject, "View").AddComponent<DefenceView>();
        // Only the first ring has a view: 500 units wide at scale 0.01, which gives 5, the ring's
        // diameter.
        view.transform.localScale = Vector3.one * 0.01f;
        Set(view, "_sprite", view.gameObject.AddComponent<UISprite>());
        Set(view, "_startSize", new Vector2(RingRadius * 200, RingRadius * 200));
        Set(view, "_endSize", new Vector2(RingRadius * 200, RingRadius * 200));
        group.Defences[0].Views = new[] { view };
        group.AdditonalDefences = new CreepAdditonalDefence[0];
        // A full circle 0.4 outside the rings, shown by the Defence booster.
        var disposable = Defence<CreepDisposableDefence>(group.gameObject, "Disposable", 0, 360, RingRadius + 0.4f, 30);
        disposable.View = disposable.gameObject.AddComponent<UIWidget>();
        group.DisposableDefences = new[] { disposable };
        return group;
    }

    /// <summary>
    /// Teaching triggers of level 0's layout (Half): a band of boxes at this radius over its ring (or its gap), turning
    /// with it; the outer bands warn, the inner (critical) ones stop time.
    /// </summary>
    private static List<TeachingTrigger> Triggers(DefencesGroup group, bool gap, float radius)
    {
        // Six boxes 30° apart, from 15° over the ring or from 195° over the gap, so each band
        // spans half the circle.
        return Enumerable.Range(0, 6).Select(i =>
        {
            var part = Child(group.gameObject, "Trigger" + radius + gap + i);
            part.transform.localRotation = Quaternion.Euler(0, 0, (gap ? 195 : 15) + 30 * i);
            part.transform.localPosition = part.transform.localRotation * Vector3.right * radius;
            // Each box reaches radially over 0.55 of the band's radius.
            part.AddComponent<BoxCollider>().size = new Vector3(0.2f, radius * 0.55f, 1f);
            return part.AddComponent<TeachingTrigger>();
        }).ToList();
    }

    /// <summary>
    /// A ring arc from one angle to another, made of box parts step degrees apart.
    /// </summary>
    private static T Defence<T>(GameObject parent, string name, int from, int to, float radius, int step = 10) where T : CreepDefence
    {
        var defence = Child(parent, name).AddComponent<T>();
        defence.Views = defence.Views ?? new DefenceView[0];
        // Parts start half a step in, with integer halving: 0 to 180 at step 15 puts 12 parts at
        // 7°, 22° and so on up to 172°.
        for (var angle = from + step / 2; angle < to; angle += step)
        {
            var part = Child(defence.gameObject, "Part" + angle);
            part.transform.localPosition = Quaternion.Euler(0, 0, angle) * Vector3.right * radius;
            part.transform.localRotation = Quaternion.Euler(0, 0, angle);
            // Box length radius·step/50 is slightly more than the arc of one step,
            // radius·step·π/180, so neighbouring parts overlap. Each part points back to its
            // defence.
            part.AddComponent<BoxCollider>().size = new Vector3(0.3f, radius * step / 50f, 1f);
            part.AddComponent<DefencePart>().Defence = defence;
        }
        return defence;
    }

    private static CreepPoolController Pool<T>(SpawnController spawn, GameObject prefabs, CreepType type) where T : CreepBase
    {
        // The creep template sits under the inactive Prefabs object with a sphere collider, a
        // rigidbody and a mesh view.
        var creep = Child(prefabs, type.ToString()).AddComponent<SphereCollider>().gameObject;
        creep.AddComponent<Rigidbody>();
        var view = Child(creep, "View").AddComponent<MeshRenderer>();
        view.sharedMaterial = new Material((Shader)null);
        var creepBase = creep.AddComponent<T>();
        creepBase.View = view;
        // Meteors also need a mesh filter and a halo; rockets an extra box collider.
        if (creepBase is Meteor meteor)
        {
            meteor.ViewMash = view.gameObject.AddComponent<MeshFilter>();
            meteor.Halo = meteor.HaloParent = Child(creep, "Halo").AddComponent<UIWidget>();
        }
        if (creepBase is Rocket rocket)
        {
            rocket.Collider = creep.AddComponent<BoxCollider>();
        }
        // The condition icon name is the creep type followed by "_icon".
        var pool = Child(spawn.gameObject, type + "Pool").AddComponent<CreepPoolController>();
        pool.CreepType = type;
        pool.ConditionSpriteName = type + "_icon";
        pool.StartSize = pool.EndSize = Vector3.one * 0.3f;
        pool.Radius = SpawnRadius;
        pool.SlotsContainer = pool.gameObject;
        pool.SlotPrefab = creepBase;
        return pool;
    }
}

public class PlayTests
{

    /// <summary>
    /// Prefab path of the popup that the pause button and an empty bomb booster open.
    /// </summary>
    private const string SettingsPopup = "Prefabs/Subscenes/SettingsRoot";

    /// <summary>Loads the pause/shop popup unless the scene already holds it; true when loaded here.</summary>
    private static bool LoadPopup()
    {
        if (Singleton<SubsceneManager>.Instance.GetSubsceneController<SettingsPopupController>(SettingsPopup) != null)
        {
            return false;
        }
        // The popup is loaded on its own, with no subscene around it.
        Singleton<SubsceneManager>.Instance.LoadSubscenes(new List<Subscene>(), SettingsPopup);
        return true;
    }

    [Fact]
    public void J11_PlayALevel()
    {
        using var scene = new PlayScene();
        // Log position before the test, from which ExceptionsSince reads.
        var log = GameBoot.Log.Count;
        var coins = Game.Instance.CoinsCount;
        scene.Start();
        Assert.Equal(SessionState.Started, Game.Instance.SessionState);
        Assert.Equal(0, Game.Instance.CurrentCoins);

        // 25 seconds of automatic play.
        scene.Play(25);

        Assert.Equal(SessionState.Started, Game.Instance.SessionState);
        Assert.True(Game.Instance.CurrentCoins >= 6, "coins " + Game.Instance.CurrentCoins);
        // The coins earned already show in the player's total while the session is still running.
        Assert.Equal(coins + Game.Instance.CurrentCoins, Game.Instance.CoinsCount);
        Assert.True(Game.Instance.CurrentStarsCount >= 1);
        Assert.Empty(GameBoot.ExceptionsSince(log));
    }

    [Fact]
    public void J12_Boosters()
    {
        using var scene = new PlayScene();
        var log = GameBoot.Log.Count;
        var subscenes = Singleton<SubsceneManager>.Instance;
        var loaded = LoadPopup();
        var boosters = Game.Instance.Player.Boosters;
        // Saved so that finally can put the player's real counts back.
        var counts = new[] { boosters[BoosterType.Defence], boosters[BoosterType.BombDefence] };
        try
        {
            boosters[BoosterType.Defence] = 2;
            boosters[BoosterType.BombDefence] = 1;
            scene.Start();
            // A collapse creep taken back before its deferred spawn change ran leaves the wave's spawning as it was.
            var waveTemplate = SettingsSingleton<LevelSettings, LevelSettings.Path>.Instance.CurrentSettings.LevelTemplates[1].InfinityWave.SpawnStrategy;
            // Works on a separate wave strategy built from level 1's template, not on the running
            // wave.
            var wave = new RealTimeSpawnStrategy(waveTemplate);
            var collapse = new CollapseCreepSpawnStrategy(waveTemplate.CreepSpawnStrategies.Single(c => c.BoosterType == CreepBoosterType.Collapse), wave);
            collapse.FirstSpawn(5, 1, 0);
            // The collapse creep is released at once, before its deferred change to the wave can
            // run.
            scene.Creeps.Single(c => c.SpawnStrategy == collapse).ReleaseSlot();
            // The wave keeps one spawn and modifier 1, as it was.
            Assert.Equal((1, 1f), (wave.SpawnCount, wave.CoolDownModifier));

            var shield = scene.Booster(BoosterType.Defence);
            var bomb = scene.Booster(BoosterType.BombDefence);
            Assert.Equal("2", shield.CountLabel.text);

            shield.OnClick();
            shield.OnClick();
            // Two clicks cost one shield: the second click, while the shield is up, spends
            // nothing.
            Assert.Equal(1, boosters[BoosterType.Defence]);
            Assert.True(scene.Big.CurrentGroup.DisposableDefences.All(d => d.IsShowing));

            bomb.OnClick();
            Assert.Equal(0, boosters[BoosterType.BombDefence]);
            Assert.True(scene.Big.BombDisposableDefence.IsShowing);
            // Plays until the bomb's disposable ring is gone, at most 6 seconds; the bomb defence
            // is left showing after it.
            scene.Play(6, () => !scene.Big.BombDisposableDefence.IsShowing);
            Assert.False(scene.Big.BombDisposableDefence.IsShowing);
            Assert.True(scene.Big.BombDefence.IsShowing);

            // With no bombs left the click opens the popup and pauses. The loop waits at least 10
            // frames and then until the overlay unlocks its colliders.
            bomb.OnClick();
            var overlie = IoCContainer.GetInstance<IOverlieController>();
            for (var i = 0; i < 120 && (i < 10 || overlie.IsAllCollidersLocked()); i++)
            {
                GameBoot.Frames(1);
            }
            Assert.True(Game.Instance.IsPaused);
            Assert.True(subscenes.IsSubsceneActive(SettingsPopup));
            Assert.False(overlie.IsAllCollidersLocked());
            Assert.Empty(GameBoot.ExceptionsSince(log));
        }
        finally
        {
            if (loaded)
            {
                subscenes.UnloadSubscenes();
            }
            boosters[BoosterType.Defence] = counts[0];
            boosters[BoosterType.BombDefence] = counts[1];
        }
    }

    [Fact]
    public void J13_PauseResumeAndStop()
    {
        const string popupPath = SettingsPopup;
        var subscenes = Singleton<SubsceneManager>.Instance;
        using var scene = new PlayScene();
        var loaded = LoadPopup();
        try
        {
            var log = GameBoot.Log.Count;
            scene.Start();
            // 1.5 seconds of play, so that some creep is moving.
            scene.Play(1.5f);
            var creep = scene.Creeps.First(c => c.IsMovingNow);

            scene.Pause.OnPauseTrueButtonClick();
            GameBoot.Frames(30);
            var popup = subscenes.GetSubsceneController<SettingsPopupController>(popupPath);
            Assert.True(Game.Instance.IsPaused);
            Assert.True(subscenes.IsSubsceneActive(popupPath));
            Assert.Equal("PAUSE", popup.Label.text);
            var position = creep.transform.position;
            GameBoot.Frames(30);
            // The paused creep has not moved in 30 frames.
            Assert.Equal(position, creep.transform.position);

            // Closing with false resumes; the loop counts the frames in which the countdown label
            // shows before play goes on.
            popup.OnCloseButtonClick(false);
            var countdown = 0;
            for (var i = 0; i < 400 && Game.Instance.IsPaused; i++)
            {
                countdown += scene.Pause.PauseTimerLabel.gameObject.activeSelf ? 1 : 0;
                GameBoot.Frames(1);
            }
            Assert.False(Game.Instance.IsPaused);
            Assert.InRange(countdown, 90, 130);
            GameBoot.Frames(2);
            Assert.NotEqual(position, creep.transform.position);

            scene.Pause.OnPauseTrueButtonClick();
            GameBoot.Frames(30);
            // Closing with true stops the game, and the session ends within 120 frames.
            popup.OnCloseButtonClick(true);
            for (var i = 0; i < 120 && Game.Instance.SessionState != SessionState.Ended; i++)
            {
                GameBoot.Frames(1);
            }
            Assert.Equal(SessionState.Ended, Game.Instance.SessionState);
            Assert.Empty(GameBoot.ExceptionsSince(log));
        }
        finally
        {
            if (loaded)
            {
                subscenes.UnloadSubscenes();
            }
        }
    }

    [Fact]
    public void J16_HelpMode()
    {
        using var scene = new PlayScene(2, GameMode.Help);
        scene.GameOverPanel();
        scene.Scenes(CreepSceneName.Game, out var start);
        var log = GameBoot.Log.Count;
        // Help mode must leave the player's booster stock unchanged.
        var boosters = new[] { Game.Instance.Player.Boosters[BoosterType.Defence], Game.Instance.Player.Boosters[BoosterType.BombDefence] };
        scene.Start();
        var label = scene.Controller.WaveView.HelpWaveConditionView.Label;
        Assert.Equal("TAP TO ROTATE", label.text);
        var texts = new HashSet<string>();
        bool turned = false, shield = false, bomb = false;
        // The test never taps: the turn, shield and bomb seen here come from help mode itself.
        for (var i = 0; i < 900 && Game.Instance.SessionState == SessionState.Started; i++)
        {
            GameBoot.Frames(1);
            texts.Add(label.text);
            turned |= scene.Big.CurrentGroup.transform.eulerAngles.z > 1;
            shield |= scene.Big.CurrentGroup.DisposableDefences.All(d => d.IsShowing);
            bomb |= scene.Big.BombDisposableDefence.IsShowing;
        }

        Assert.Equal(SessionState.Ended, Game.Instance.SessionState);
        Assert.Contains("USE BOOSTERS", texts);
        Assert.True(turned && shield && bomb);
        // Help mode pays no coins.
        Assert.Equal(0, Game.Instance.CurrentCoins);
        Assert.Equal(boosters, new[] { Game.Instance.Player.Boosters[BoosterType.Defence], Game.Instance.Player.Boosters[BoosterType.BombDefence] });

        // At its end help mode goes back to the start screen.
        for (var i = 0; i < 900 && (CreepSceneLoader.Instance.CurrentScene.Name != CreepSceneName.Start || CreepSceneLoader.Instance.PrevScene != null); i++)
        {
            // Waits until the start scene is current and the loader's transition has finished.
            GameBoot.Frames(1);
        }
        // Also unloads the game-over panel subscene loaded above.
        Singleton<SubsceneManager>.Instance.UnloadSubscenes();
        Assert.True(start.Content[0].activeSelf);
        Assert.Empty(GameBoot.ExceptionsSince(log));
    }

    [Fact]
    public void J15_Tutorial()
    {
        // The done teaching ids are cleared so the tutorial runs from its start; the saved copy is
        // restored in finally.
        var done = TeachingDoneIds.Instanse.ToList();
        var manager = Singleton<TeachingStorylineManager>.Instance;
        var boosters = Game.Instance.Player.Boosters;
        var counts = new[] { boosters[BoosterType.Defence], boosters[BoosterType.BombDefence] };
        TeachingDoneIds.Instanse.Clear();
        manager.Clear();
        try
        {
            var log = GameBoot.Log.Count;
            using (var scene = new PlayScene(0))
            {
                scene.Start();
                var texts = new List<string>();
                var times = new HashSet<float>();
                for (var i = 0; i < 3600 && !manager.IsStorylineScenarioComplete(TeachingStorylineScenario05.ID); i++)
                {
                    // Only changes of text are recorded, so each message appears once in order.
                    var text = scene.TeachingLabel.text;
                    var time = Singleton<TimeManager>.Instance.TimeModifier;
                    if (texts.LastOrDefault() != text)
                    {
                        texts.Add(text);
                    }
                    times.Add(time);
                    // The player plays as PlayScene.Play does and follows the hand: taps while asked to or while a
                    // critical trigger stops time (the turn sweeps the stopped meteors), and taps the booster it shows.
                    if (text == "ACTIVATE SHIELD" && time == 0 && i % 20 == 0)
                    {
                        // The shield step of scenario 04 shows the bomb; the other shield step
                        // shows the shield.
                        scene.Booster(manager.IsStorylineScenarioActive(TeachingStorylineScenario04.ID) ? BoosterType.BombDefence : BoosterType.Defence).OnClick();
                    }
                    else if ((text is "TAP TO ROTATE" or "WELL DONE!" || time == 0) && i % 20 == 0)
                    {
                        PlayScene.Tap();
                    }
                    // One frame of automatic play after the scripted taps.
                    scene.Play(1f / 60);
                }
                // Empty labels between messages are left out.
                Assert.Equal(new[] { "TAP TO ROTATE", "BLOCK METEORS", "PASS THE SHUTTLE", "ACTIVATE SHIELD", "WELL DONE!" }, texts.Where(t => t.Length > 0));
                // Some frames ran at time modifier 0.2, and normal time is back at 1 by the end.
                Assert.Contains(0.2f, times);
                Assert.Equal(SessionState.Started, Game.Instance.SessionState);
                Assert.True(manager.IsEnded());
                Assert.Equal(1, Singleton<TimeManager>.Instance.TimeModifier);
                Assert.Contains("Teaching Ended!", string.Join("\n", GameBoot.Log.Skip(log)));
            }

            // Data-driven teaching: level 2 pauses on its texts until the named booster is clicked and
            // grants that booster in its own collection.
            using (var scene = new PlayScene(1))
            {
                // The player's own shield stock before this teaching level.
                var shields = Game.Instance.Player.Boosters[BoosterType.Defence];
                scene.Start();
                var label = scene.Controller.WaveView.TeachingWaveConditionView.Label;
                // Waits for the rockets message, then 30 more frames, by which the game is paused;
                // a tap resumes it.
                for (var i = 0; i < 120 && label.text != "LET ROCKETS FLY"; i++)
                {
                    GameBoot.Frames(1);
                }
                GameBoot.Frames(30);
                Assert.True(Game.Instance.IsPaused);
                PlayScene.Tap();
                Assert.False(Game.Instance.IsPaused);
                scene.Play(6, () => label.text == "USE THE SHIELD");
                GameBoot.Frames(60);
                Assert.True(Game.Instance.IsPaused);
                // The granted shield shows in the session's boosters, one above the player's
                // stock.
                Assert.Equal(shields + 1, Game.Instance.CurrentSessionBoosters[BoosterType.Defence]);
                scene.Booster(BoosterType.Defence).OnClick();
                Assert.False(Game.Instance.IsPaused);
                Assert.True(scene.Big.CurrentGroup.DisposableDefences.All(d => d.IsShowing));
                scene.Play(10, () => scene.Controller.CurrentTeachingWave.IsDone());
                // Completing the teaching wave records the "Rockets" id, and the player's stock is
                // unchanged afterwards.
                Assert.Contains("Rockets", TeachingDoneIds.Instanse);
                Assert.Equal(shields, Game.Instance.Player.Boosters[BoosterType.Defence]);
            }
            Assert.Empty(GameBoot.ExceptionsSince(log));
        }
        finally
        {
            TeachingDoneIds.Instanse.Clear();
            done.ForEach(TeachingDoneIds.Instanse.Add);
            manager.Clear();
            boosters[BoosterType.Defence] = counts[0];
            boosters[BoosterType.BombDefence] = counts[1];
        }
    }

    [Fact]
    public void J14_GameOverSavesTheResultsCountsTheScoreUpAndGoesBackToTheMenu()
    {
        var subscenes = Singleton<SubsceneManager>.Instance;
        var player = Game.Instance.Player;
        var results = player.LevelResults;
        // Saved so that finally can restore the first three levels' stars and whether the third is
        // opened.
        var stars = Enumerable.Range(0, 3).Select(i => results[i][LevelStatisticKey.StarsCount]).ToList();
        var opened = results[2].IsAchieved;
        var done = TeachingDoneIds.Instanse.ToList();
        var teaching = Singleton<TeachingStorylineManager>.Instance;
        // Tutorial over (its scenarios stopped); 4 of the 5 stars that open the third planet: 1 on the first, 3 on the second.
        teaching.EndTeaching();
        // The storyline manager is cleared after the teaching is ended.
        teaching.Clear();
        results[0].SetValue(LevelStatisticKey.StarsCount, 1);
        results[1].SetValue(LevelStatisticKey.StarsCount, 3);
        results[2].SetValue(LevelStatisticKey.StarsCount, 0);
        results[2].IsAchieved = false;
        using var scene = new PlayScene(0);
        // The panel is loaded with the NewPlanet popup prefab, which the game shows later.
        var panel = scene.GameOverPanel(ExternalSubscenes.NewPlanet);
        try
        {
            var log = GameBoot.Log.Count;
            var games = results[0][LevelStatisticKey.GamesCount];
            var gift = player.GiftProgress.CurrentProgress;
            var allScore = player.Statistic[PlayerStatisticKey.AllScore];
            scene.Start();
            // Played to the second star on the first planet (10 meteors caught, 2 ships let by), then left.
            scene.Play(60, () => Game.Instance.CurrentStarsCount == 2);
            // After the second star nobody plays on, and the frames run until the session ends.
            Assert.Equal(2, Game.Instance.CurrentStarsCount);
            for (var i = 0; i < 900 && Game.Instance.SessionState == SessionState.Started; i++)
            {
                GameBoot.Frames(1);
            }
            Assert.Equal(SessionState.Ended, Game.Instance.SessionState);
            var coins = Game.Instance.CurrentCoins;
            // The coins that the two stars' worth of play earned.
            Assert.InRange(coins, 14, 29);
            // The overlays are built only after the session ended, with the game scene current.
            var end = scene.Scenes(CreepSceneName.Game, out var start);
            var loader = CreepSceneLoader.Instance;
            var current = end.ScoreController.Current.Value;
            // Runs until the score counts up to the coins, closing the rate popup whenever it
            // shows.
            for (var i = 0; i < 1200 && current.text != coins.ToString(); i++)
            {
                if (panel.RateController.gameObject.activeSelf)
                {
                    panel.RateController.OnCloseClick();
                }
                GameBoot.Frames(1);
            }

            // Too few coins to revive: the session is counted; the game-over screen counts the score up beside the
            // leaderboard (no one signed in: the player's best alone).
            Assert.Equal(CreepSceneName.GameOver, loader.CurrentScene.Name);
            Assert.Equal(games + 1, results[0][LevelStatisticKey.GamesCount]);
            Assert.Equal(2, results[0][LevelStatisticKey.StarsCount]);
            var best = results[0][LevelStatisticKey.MaxCoins];
            Assert.True(best >= coins);
            Assert.Equal(gift + coins, player.GiftProgress.CurrentProgress);
            Assert.Equal(allScore + coins, player.Statistic[PlayerStatisticKey.AllScore]);
            // An app pause writes the player: loaded back from its file, it holds the session's result.
            Engine.Pause(true);
            Engine.Pause(false);
            // Reads the player back from its file through a fresh device manager, which is
            // destroyed after.
            var saved = StartScreenRuleTests.deviceManager(out var device).CurrentPlayer;
            UnityEngine.Object.Destroy(device);
            Assert.Equal(games + 1, saved.LevelResults[0][LevelStatisticKey.GamesCount]);
            Assert.Equal(allScore + coins, saved.Statistic[PlayerStatisticKey.AllScore]);
            Assert.Equal(coins.ToString(), current.text);
            // After 60 more frames the best score and the leaderboard's own entry show the saved
            // best.
            GameBoot.Frames(60);
            Assert.Equal(best.ToString(), end.ScoreController.Best.Value.text);
            Assert.Equal(best, end.ScoreController.Leaderboard.SelfScore.Score);
            Assert.True(end.ScoreController.Leaderboard.LoginButton.activeSelf);

            // The fifth star opened the third planet: its popup is up, and closes.
            Assert.True(subscenes.IsSubsceneActive(ExternalSubscenes.NewPlanet));
            subscenes.GetSubsceneController<NewPlanetPopupController>(ExternalSubscenes.NewPlanet).OnCloseButtonClick();
            GameBoot.Frames(60);
            Assert.False(subscenes.IsSubsceneActive(ExternalSubscenes.NewPlanet));

            // Back to the menu, which moves on to the new planet.
            end.OnBackToMenuClick();
            // One frame starts the move to the menu; the loop then waits for the transition to
            // finish.
            GameBoot.Frames(1);
            for (var i = 0; i < 600 && loader.PrevScene != null; i++)
            {
                GameBoot.Frames(1);
            }
            Assert.Equal(CreepSceneName.Start, loader.CurrentScene.Name);
            Assert.True(start.Content[0].activeSelf);
            Assert.False(end.Content[0].activeSelf);
            // Level index 2, the third planet, is now current and opened.
            Assert.Equal(2, SharedPlayer.CurrentLevel);
            Assert.True(results[2].IsAchieved);
            Assert.Empty(GameBoot.ExceptionsSince(log));
        }
        finally
        {
            // UI blocking and the loaded subscenes are released before the player data is put
            // back.
            Singleton<InteractiveUIManager>.Instance.UnblockUI();
            subscenes.UnloadSubscenes();
            for (var i = 0; i < 3; i++)
            {
                results[i].SetValue(LevelStatisticKey.StarsCount, stars[i]);
            }
            results[2].IsAchieved = opened;
            TeachingDoneIds.Instanse.Clear();
            done.ForEach(TeachingDoneIds.Instanse.Add);
            teaching.Clear();
        }
    }
}
