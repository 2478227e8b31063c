using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Assets.ArgoFramework.Scripts.Core.Audio;
using Assets.ArgoFramework.Scripts.Core.Events.Impl.GlobalEvents;
using Assets.ArgoFramework.Scripts.Core.IoC;
using Assets.ArgoFramework.Scripts.Core.SubsceneManager.Events;
using Assets.ArgoFramework.Scripts.Core.Singletons;
using Assets.Scripts.CommonImpl.Ads;
using Assets.Scripts.CommonImpl.Subscenes;
using Assets.Scripts.CommonUIImpl.CustomPopups;
using Assets.Scripts.Scenes;
using Assets.Scripts.Scenes.AngleEditor.Visualizers;
using Assets.Scripts.Scenes.CreepSceneLoaders;
using Assets.Scripts.Scenes.ExternalStartScreenScene;
using Assets.Scripts.Scenes.Levels;
using Assets.Scripts.Scenes.Levels.LevelDependents;
using Assets.Scripts.Scenes.MainScene.Subscenes.SelectSkinPanel;
using Assets.Scripts.Scenes.MainScene.Creeps.CreepTypes;
using GameAnalyticsSDK;
using UnityEngine;
using UnityEngine.Internal;
using Xunit;
using Object = UnityEngine.Object;

public class AppTests
{
    [Fact]
    public void J2_PauseResumeQuitAndBackKeyReachTheirListeners()
    {
        GameBoot.Ensure();
        // Counts taken now let the later asserts look only at log lines and analytics events this
        // test causes; firstSession is kept so the end of the test can restore it.
        var log = GameBoot.Log.Count;
        var events = GameAnalytics.Events.Count;
        var firstSession = ShowAdsHelper.IsFirstSession;
        // With the key gone, its presence after a resume (line below the two-hour backdate) shows
        // that resume wrote it again, and its absence after a short pause shows that it did not.
        PlayerPrefs.DeleteKey("IsFirstSession");
        using (var play = new PlayScene())
        {
            play.Start();
            GameBoot.Frames(5);
            Assert.False(Game.Instance.IsPaused);
            // Pausing the app inside the play scene pauses the game; the 30 frames let any delayed
            // reaction happen before the check.
            Engine.Pause(true);
            GameBoot.Frames(30);
            Assert.True(Game.Instance.IsPaused);
            // Resuming the app does not unpause the game: IsPaused is still true 30 frames later.
            Engine.Pause(false);
            GameBoot.Frames(30);
            Assert.True(Game.Instance.IsPaused);
        }

        // Outside the play scene a pause is expected to send a MiniSessions design event, found
        // among the events added since the test began.
        Engine.Pause(true);
        Assert.Contains(GameAnalytics.Events.Skip(events), e => e.StartsWith("design:MiniSessions:All:"));
        Engine.Pause(false);
        Assert.False(PlayerPrefs.HasKey("IsFirstSession"));
        // Escape is held for exactly one frame, so GetKeyDown is true during that frame only; the
        // back-key listener is expected to log hideApplication.
        Input.SetKey(KeyCode.Escape, true);
        GameBoot.Frames(1);
        Input.SetKey(KeyCode.Escape, false);
        Assert.Contains(GameBoot.Log.Skip(log), l => l.Contains("AndroidButtonProvider.hideApplication"));

        Engine.Pause(true);
        // Backdating the private lastPauseTime by two hours makes the next resume look like a
        // return after a long absence, which the test expects to set IsFirstSession again.
        typeof(ArgoApp).GetField("lastPauseTime", BindingFlags.NonPublic | BindingFlags.Instance)
            .SetValue(Singleton<ArgoApp>.Instance, DateTime.UtcNow.AddHours(-2));
        Engine.Pause(false);
        Assert.True(PlayerPrefs.HasKey("IsFirstSession"));

        Application.Quit();
        // Application.Quit goes through Engine.Quit, which is expected to raise this flag.
        Assert.True(Engine.QuitRequested);
        Assert.Empty(GameBoot.ExceptionsSince(log));
        // If the game started in a first session, the key and the private static flag are put back
        // so later tests see the same starting state.
        if (firstSession)
        {
            PlayerPrefs.DeleteKey("IsFirstSession");
            typeof(ShowAdsHelper).GetField("isFirstSession", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, true);
        }
    }

    [Fact]
    public void J5_TheLockedOverlayTakesTapsAndTheSpinnerStaysWhileARequestRuns()
    {
        GameBoot.Ensure();
        var overlie = IoCContainer.GetInstance<IOverlieController>();
        var subscenes = SubsceneManager.Instance;
        var closed = 0;
        // The NewVersion popup is the only subscene loaded; it is enabled and given a context
        // whose OnClose counts closes.
        subscenes.LoadSubscenes(new List<Subscene>(), ExternalSubscenes.NewVersion);
        subscenes.UpdateView(SubsceneViewActionType.ENABLE, ExternalSubscenes.NewVersion);
        subscenes.FireSubsceneEvent("ChangeOnClose", new NewVersionPopupContext { OnClose = () => closed++ }, ExternalSubscenes.NewVersion);
        // A tap on the popup's close button: (230, 300) from the centre of the 640x1136 screen.
        Action tapClose = () =>
        {
            // Centre (320, 568) plus the offset (230, 300) gives the press point (550, 868).
            Input.mousePosition = new Vector3(320 + 230, 568 + 300, 0);
            Input.SetMouseButton(0, true);
            // One frame with the button down, then release and 90 frames for the popup to react
            // and finish any close animation.
            GameBoot.Frames(1);
            Input.SetMouseButton(0, false);
            GameBoot.Frames(90);
        };

        // The lock taken by BlockUI outlasts a separate lock and unlock of the colliders: all
        // colliders still count as locked afterwards.
        Singleton<InteractiveUIManager>.Instance.BlockUI();
        overlie.LockAllColliders();
        overlie.UnlockAllColliders();
        Assert.True(overlie.IsAllCollidersLocked());
        // While locked the tap reaches nothing, so OnClose is not called.
        tapClose();
        Assert.Equal(0, closed);
        // UnblockUI lifts the lock, so the same tap now closes the popup once.
        Singleton<InteractiveUIManager>.Instance.UnblockUI();
        Assert.False(overlie.IsAllCollidersLocked());
        tapClose();
        Assert.Equal(1, closed);
        subscenes.UnloadSubscenes();

        // The spinner outlives the request: shown inside the using block, still shown 20 frames
        // after it ends, hidden 40 frames after.
        var spinner = CreepsOverlieSingleton.Instance.RequestWaiter;
        using (overlie.WaitingRequest())
        {
            Assert.True(spinner.activeSelf);
        }
        GameBoot.Frames(20);
        Assert.True(spinner.activeSelf);
        GameBoot.Frames(20);
        Assert.False(spinner.activeSelf);
    }

    [Fact]
    public void J6_UISoundsByKeyMusicCrossFadeAndTheToggles()
    {
        GameBoot.Ensure();
        var game = Singleton<Game>.Instance;
        var music = CreepsAudio.Instance;
        // Sound and music are switched on and the menu track started before the checks, so both
        // toggles begin in the on state.
        game.Sound = true;
        game.Music = true;
        music.ChangeCurrentTrack("MenuTheme", 1);
        GameBoot.Frames(20);
        // A looped UI sound started by key plays straight away at volume 0.08 (compared to 3
        // decimal places).
        var click = UIAudioPlayer.Instance.PlaySoundLoop("ButtonClick");
        Assert.Equal("ButtonClick", click.ClipName);
        Assert.True(click.Source.isPlaying);
        Assert.Equal(0.08f, click.Source.volume, 3);

        // After 20 frames exactly one looping, playing source with a name ending in Theme is left,
        // the game track, at full volume.
        music.ChangeToGameplayTrack();
        GameBoot.Frames(20);
        var tracks = Object.FindObjectsOfType<AudioSource>().Where(s => s.isPlaying && s.loop && s.clip.name.EndsWith("Theme")).ToArray();
        Assert.Equal("GameTheme", Assert.Single(tracks).clip.name);
        Assert.Equal(1f, tracks[0].volume, 3);

        // The toggles act at once with no frame in between: both volumes drop to 0 and come back
        // to 0.08 and 1.
        game.Sound = false;
        game.Music = false;
        Assert.Equal(0f, click.Source.volume);
        Assert.Equal(0f, tracks[0].volume);
        game.Sound = true;
        game.Music = true;
        Assert.Equal(0.08f, click.Source.volume, 3);
        Assert.Equal(1f, tracks[0].volume, 3);
        // Stops the loop so it keeps no source playing for later tests.
        UIAudioPlayer.Instance.StopSoundLoop(click);

        // Back to the game track before the menu track's cross-fade ends: the game track keeps playing.
        music.ChangeCurrentTrack("MenuTheme", 1);
        // Five frames puts the switch back in the middle of the menu track's fade.
        GameBoot.Frames(5);
        music.ChangeToGameplayTrack();
        GameBoot.Frames(30);
        tracks = Object.FindObjectsOfType<AudioSource>().Where(s => s.isPlaying && s.loop && s.clip.name.EndsWith("Theme")).ToArray();
        Assert.Equal("GameTheme", Assert.Single(tracks).clip.name);
        Assert.Equal(1f, tracks[0].volume, 3);
        // Ends on MenuTheme again, the track the test itself starts from.
        music.ChangeCurrentTrack("MenuTheme", 1);
    }

    [Fact]
    public void J3_ScenesLoadBehindTheCoverWithHistoryOverlaysShowAndCreepScenesSwitch()
    {
        GameBoot.Ensure();
        var log = GameBoot.Log.Count;
        var scenes = SceneManager.Instance;
        var overlays = ExternalScenesManager.Instance;
        // The loading cover is the loading widget's screenshot object; its activeSelf is sampled
        // each frame to see when the cover shows.
        var cover = CreepsOverlieSingleton.Instance.LoadingWidget.Screenshot.gameObject;
        // Depth is compared against this starting value, as earlier tests may have left scenes on
        // the history.
        var depth = scenes.GetSceneDepth();
        UnityEngine.Events.UnityAction<UnityEngine.SceneManagement.Scene, UnityEngine.SceneManagement.LoadSceneMode> build = (scene, mode) =>
        {
            if (scene.name == " StartScreen")
            {
                Host.LoadStartScreen();
            }
            else if (scene.name == CreepsExternalScenes.ExternalStartScreen)
            {
                new GameObject(scene.name) { tag = "ExternalSceneRoot" }.AddComponent<ExternalStartScreenSceneController>();
            }
        };
        UnityEngine.SceneManagement.SceneManager.sceneLoaded += build;
        try
        {
            scenes.LoadScene(" StartScreen");
            var covered = new List<bool>();
            // 140 single frames, recording after each whether the cover is up.
            for (var i = 0; i < 140; i++)
            {
                GameBoot.Frames(1);
                covered.Add(cover.activeSelf);
            }
            // The cover is up on the 21st frame and gone on some later one, so the load ran behind
            // it.
            Assert.True(covered[20]);
            Assert.Contains(false, covered.Skip(20));
            // The start screen hands on to MainScene, leaving two more entries on the history than
            // at the start.
            Assert.Equal(" StartScreen", scenes.GetPreviousSceneName());
            Assert.Equal("MainScene", scenes.GetCurrentSceneName());
            Assert.Equal(depth + 2, scenes.GetSceneDepth());
            // Going back lands on MainScene again with the same depth, so the back step does not
            // stack extra entries.
            scenes.LoadPreviousScene();
            GameBoot.Frames(200);
            Assert.Equal("MainScene", scenes.GetCurrentSceneName());
            Assert.Equal(depth + 2, scenes.GetSceneDepth());

            // External scenes load in a coroutine; five frames let it finish before showing one on
            // the foreground.
            overlays.StartCoroutine(overlays.LoadExternalScenes(new List<string> { CreepsExternalScenes.ExternalStartScreen }));
            GameBoot.Frames(5);
            scenes.ShowExternalSceneOnForeground(CreepsExternalScenes.ExternalStartScreen, null);
            GameBoot.Frames(2);
            Assert.True(overlays.IsActive(CreepsExternalScenes.ExternalStartScreen));
            scenes.HideExternalSceneOnForeground(CreepsExternalScenes.ExternalStartScreen, null);
            GameBoot.Frames(2);
            Assert.False(overlays.IsActive(CreepsExternalScenes.ExternalStartScreen));
            // A full reload drops the loaded external scene but keeps the scene history depth.
            scenes.FullReloadCurrentScene();
            GameBoot.Frames(120);
            Assert.Null(overlays.GetExternalScene(CreepsExternalScenes.ExternalStartScreen));
            Assert.Equal(depth + 2, scenes.GetSceneDepth());
        }
        finally
        {
            // Removed in finally so the handler never runs for scene loads in other tests, even
            // after a failed assert.
            UnityEngine.SceneManagement.SceneManager.sceneLoaded -= build;
        }

        // MainScene's Game part (PlayTests' PlayScene) and its start overlay, as CreepSceneLoader moves between them.
        using (var play = new PlayScene(0))
        {
            // The play scene has only the Game part, so the overlay, main controller and start
            // screen are wired by hand with every field their code reads.
            var overlay = PlayScene.Child(play.Root, "Overlay").AddComponent<OverlayController>();
            overlay.Content = overlay.gameObject.AddComponent<UIWidget>();
            play.Controller.OverlayController = overlay;
            var main = PlayScene.Child(play.Root, "MainSceneController").AddComponent<MainSceneController>();
            main.Content = new List<GameObject> { play.Root.transform.Find("Content").gameObject };
            main.CameraDirection = new CameraDirection { Distance = 10 };
            var screen = new GameObject(CreepsExternalScenes.ExternalStartScreen);
            screen.AddComponent<Camera>();
            var start = PlayScene.Child(screen, "Controller").AddComponent<ExternalStartScreenSceneController>();
            start.Content = new List<GameObject> { PlayScene.Child(screen, "Menu") };
            start.AnimatableButtons = new List<AnimatableButton>();
            start.LevelDependents = new LevelDependent[0];
            start.DragCarousels = new List<DragCarousel>();
            start.ScoreController = PlayScene.Child(screen, "Score").AddComponent<ScoreController>();
            // The gift button comes from StartScreenTests' helper and is made active.
            start.ScoreController.GiftController = StartScreenTests.GiftButton(screen);
            start.ScoreController.GiftController.gameObject.SetActive(true);
            start.AllStarsLabel = PlayScene.Child(screen, "AllStars").AddComponent<UILabel>();
            start.NewVersionButton = PlayScene.Child(screen, "NewVersion").AddComponent<NewVersionButtonController>();
            start.CameraDirection = new CameraDirection { Distance = 10 };
            try
            {
                // The loader starts on Start with both controllers; opening Game must leave the
                // game scene current, start a session and hide the start screen's content.
                CreepSceneLoader.Instance.Initialize(CreepSceneName.Start, LevelsController.Instance.Tracker, start, main);
                CreepSceneLoader.Instance.Open(CreepSceneName.Game);
                GameBoot.Frames(120);
                Assert.Equal(CreepSceneName.Game, CreepSceneLoader.Instance.CurrentScene.Name);
                Assert.Equal(SessionState.Started, Game.Instance.SessionState);
                Assert.False(start.Content[0].activeSelf);
                // Going back to Start shows its content again, hides the main content and leaves
                // no collider lock behind.
                CreepSceneLoader.Instance.Open(CreepSceneName.Start);
                GameBoot.Frames(120);
                Assert.Equal(CreepSceneName.Start, CreepSceneLoader.Instance.CurrentScene.Name);
                Assert.True(start.Content[0].activeSelf);
                Assert.False(main.Content[0].activeSelf);
                Assert.False(IoCContainer.GetInstance<IOverlieController>().IsAllCollidersLocked());
            }
            finally
            {
                // Destroys the hand-built screen and clears CreepSceneLoader's private static
                // instance so a later test gets a fresh loader, not one tied to these objects.
                Object.Destroy(screen);
                typeof(CreepSceneLoader).GetField("instance", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
            }
        }
        // No exception may have been logged since the start of the test, including during the
        // scene loads.
        Assert.Empty(GameBoot.ExceptionsSince(log));
    }

    [Fact]
    public void J4_PopupsOpenWithTheirContextAndCloseThroughOnClose()
    {
        GameBoot.Ensure();
        var log = GameBoot.Log.Count;
        var subscenes = SubsceneManager.Instance;
        var closed = new List<string>();
        var fades = 0;
        // Counts only ON_AFTER_SUBSCENE_FADE events; the test expects five in all, one per popup.
        var listener = new GlobalGameEventListener<SubsceneLifeCycleEvent>(e => fades += e.EventType == SubsceneLifeCycleEventType.ON_AFTER_SUBSCENE_FADE ? 1 : 0);
        listener.StartListening();
        // Each popup gets its own context whose OnClose records a tag; Settings' handler gets a
        // close type and the notifications one a flag, both appended to the tag.
        var popups = new Dictionary<string, object>
        {
            { ExternalSubscenes.Settings, new SettingsPopupContext { Label = "SHOP", IconButtons = new List<int> { 0, 1, 2 }, OnClose = type => closed.Add("Settings" + type) } },
            { ExternalSubscenes.BuyLevel, new BuyLevelPopupContext { OnClose = () => closed.Add("BuyLevel") } },
            { ExternalSubscenes.NewVersion, new NewVersionPopupContext { OnClose = () => closed.Add("NewVersion") } },
            { ExternalSubscenes.NewPlanet, new NewPlanetPopupContext { OnClose = () => closed.Add("NewPlanet") } },
            { ExternalSubscenes.RegisterNotifications, new RegisterNotificationsPopupContext { OnClose = agreed => closed.Add("Notifications" + agreed) } },
        };
        // All five popups are loaded together by key before any is shown.
        subscenes.LoadSubscenes(new List<Subscene>(), popups.Keys.ToArray());
        foreach (var popup in popups)
        {
            // Show, then attach the context, then 90 frames so the fade-in ends at full alpha.
            subscenes.UpdateView(SubsceneViewActionType.SHOW, popup.Key);
            subscenes.FireSubsceneEvent("ChangeOnClose", popup.Value, popup.Key);
            GameBoot.Frames(90);
            var controller = (CreepsLifecyclePopup)subscenes.GetSubsceneController<ISubsceneObjectController>(popup.Key);
            Assert.True(subscenes.IsSubsceneActive(popup.Key));
            Assert.Equal(1f, controller.Content.alpha);
            // OnCloseButtonClick is called by reflection with false for every parameter it
            // declares.
            var close = controller.GetType().GetMethod("OnCloseButtonClick");
            close.Invoke(controller, close.GetParameters().Select(p => (object)false).ToArray());
            // After 90 frames the popup must be inactive both to the manager and as a GameObject.
            GameBoot.Frames(90);
            Assert.False(subscenes.IsSubsceneActive(popup.Key));
            Assert.False(controller.gameObject.activeSelf);
        }
        listener.StopListening();
        // Closing Settings with false gives the type DefaultClose, so its tag is "Settings" +
        // "DefaultClose"; the notifications popup gets false and records "NotificationsFalse".
        Assert.Equal(new[] { "SettingsDefaultClose", "BuyLevel", "NewVersion", "NewPlanet", "NotificationsFalse" }, closed);
        Assert.Equal(5, fades);
        // The label from Settings' context stays on its controller after the popup closes.
        Assert.Equal("SHOP", subscenes.GetSubsceneController<SettingsPopupController>(ExternalSubscenes.Settings).Label.text);

        // ENABLE and DISABLE change the popup's active state with no frames in between.
        subscenes.UpdateView(SubsceneViewActionType.ENABLE, ExternalSubscenes.NewVersion);
        Assert.True(subscenes.IsSubsceneActive(ExternalSubscenes.NewVersion));
        subscenes.UpdateView(SubsceneViewActionType.DISABLE, ExternalSubscenes.NewVersion);
        Assert.False(subscenes.IsSubsceneActive(ExternalSubscenes.NewVersion));
        subscenes.UnloadSubscenes();
        Assert.Empty(GameBoot.ExceptionsSince(log));
    }

    [Fact]
    public void J28_LogViewerOpensOnItsKeyFiltersPagesAndShowsDetails()
    {
        GameBoot.Ensure();
        var viewer = AppLogWidget.Instance;
        // L held for one frame opens the viewer.
        Input.SetKey(KeyCode.L, true);
        GameBoot.Frames(1);
        Input.SetKey(KeyCode.L, false);
        Assert.True(viewer.Content.activeSelf);
        // Clearing first means the counts below cover only this test's 61 entries.
        viewer.OnClearButtonClick();
        for (var i = 0; i < 60; i++)
        {
            Debug.LogWarning("warning " + i);
        }
        Debug.Log("plain");
        Func<LogLine[]> shown = () => viewer.GetComponentsInChildren<LogLine>();
        // The default view holds 10 lines a page and shows the newest warning.
        Assert.Equal(2, viewer.TotalPages);
        Assert.Equal(10, shown().Length);
        Assert.Contains(shown(), line => line.Message.text == "warning 59");

        // In runtime mode a page holds 50 lines: 61 entries give a full first page and 11 on the
        // second.
        viewer.OnRuntimeButtonClick();
        viewer.OnFirstPageClick();
        Assert.Equal(50, shown().Length);
        Assert.Equal("1 page of 2", viewer.LogListWidget.PageLabel.text);
        // After the Log filter is toggled, the last page holds the single plain message exactly
        // once.
        viewer.LogFilterWidget.OnFilterButtonClick("Log");
        viewer.OnLastPageClick();
        var plain = Assert.Single(shown(), line => line.Message.text == "plain");
        // Clicking a line opens one details widget with that entry's text and type.
        plain.OnClick();
        var details = viewer.GetComponentsInChildren<LogDetailsWidget>().Single();
        Assert.Equal("plain", details.LogText.text);
        Assert.Equal("Log", details.LogType.text);

        // The filter and runtime mode are toggled back before closing, so the viewer is left as it
        // was opened.
        viewer.LogFilterWidget.OnFilterButtonClick("Log");
        viewer.OnRuntimeButtonClick();
        viewer.OnCloseButtonClick();
        Assert.False(viewer.Content.activeSelf);
    }

    [Fact]
    public void J29_LanguageSwitchTextsAndDeclensions()
    {
        GameBoot.Ensure();
        // Texts are read from the "texts" localisation file; id 2 is the shop label in both
        // languages.
        TextManager.Instance.SetLocalizationFiles(new[] { "texts" });
        TextManager.Language = ArgoLanguage.Rus;
        var star = DeclensionManager.Instance.GetDeclension("star");
        Assert.Equal("МАГАЗИН", TextManager.Instance.GetText("texts", 2));
        // Russian plural forms by count: 1 and 21 take the singular, 3 the few form, 5 and 11 the
        // many form (21 ends in 1 but is not in 11 to 14).
        Assert.Equal(new[] { "звезда", "звезды", "звёзд", "звёзд", "звезда" },
            new[] { 1, 3, 5, 11, 21 }.Select(n => DeclensionManager.Instance.ApplyDefaultDeclension(n, star)));
        // The INS format picks the instrumental form for a count of 5.
        Assert.Equal("звёздами", DeclensionManager.Instance.ApplyDeclensionByFormat(5, "INS", star));

        TextManager.Language = ArgoLanguage.Eng;
        // The English entry is looked up under the upper-case key.
        star = DeclensionManager.Instance.GetDeclension("STAR");
        Assert.Equal("SHOP", TextManager.Instance.GetText("texts", 2));
        // English uses the singular for 1 only, so 0 and 2 give the plural.
        Assert.Equal(new[] { "stars", "star", "stars" },
            new[] { 0, 1, 2 }.Select(n => DeclensionManager.Instance.ApplyDefaultDeclension(n, star)));
    }

    [Fact]
    public void J30_AtlasesTakeTheHDReplacementAndHoldTexturesWhileRetained()
    {
        GameBoot.Ensure();
        var atlases = Singleton<AtlasManager>.Instance;
        // The reference atlas is loaded from Resources and must point at the HD atlas as its
        // replacement.
        var reference = Resources.Load<UIAtlas>("Atlases/Icons/Icons_REF");
        Assert.Equal("Icons_HD", reference.replacement.name);
        // Asking for the Icons atlas by sprite gives the reference atlas itself, and the HD atlas
        // maps back to the Icons name.
        Assert.Same(reference, atlases.GetAtlas("Icons", "play"));
        Assert.Equal("Icons", atlases.FindAtlasName(reference.replacement));

        // Retains are counted: after two, one release keeps the HD texture loaded and the second
        // unloads it, leaving mainTexture null.
        atlases.Retain("Icons");
        atlases.Retain("Icons");
        Assert.Equal("Icons_HD_tex", reference.spriteMaterial.mainTexture.name);
        atlases.Release("Icons");
        Assert.NotNull(reference.spriteMaterial.mainTexture);
        atlases.Release("Icons");
        Assert.Null(reference.spriteMaterial.mainTexture);
    }

    [Fact]
    public void J31_HandCursorClicksDragsSwipesAndFollowsItsObject()
    {
        GameBoot.Ensure();
        // Sixty frames before the animations, so the timing asserts below run on a settled frame
        // time.
        GameBoot.Frames(60); // ArgoTime's frame-time average settles on this step
        // An orthographic camera at x = 100; the hand, source and target are its children, so
        // their world positions are offset by 100 on x.
        var camera = new GameObject("HandCamera").AddComponent<Camera>();
        camera.orthographic = true;
        camera.transform.position = new Vector3(100, 0, 0);
        var hand = Child(camera.gameObject, "HandCursor", Vector3.zero).AddComponent<HandCursor>();
        var dragWidget = hand.gameObject.AddComponent<HandCursorDragAndDropAnimationWidget>();
        hand.Icon = Child(hand.gameObject, "Icon", Vector3.zero).AddComponent<UIWidget>();
        var click = hand.Icon.gameObject.AddComponent<HandCursorClickAnimationWidget>();
        var source = Child(camera.gameObject, "Source", new Vector3(0.2f, 0, 0)).AddComponent<InteractiveUIObject>();
        var target = Child(camera.gameObject, "Target", new Vector3(-0.2f, 0.4f, 0)).AddComponent<InteractiveUIObject>();
        source.Id = "HandSource";
        target.Id = "HandTarget";

        // The click-following animation places the hand on its target at once and its icon at
        // minus the state's offset.
        HandCursorAnimation animation = new HandCursorClickFollowingAnimation("HandSource", HandCursorDirectionType.RIGHT_TOP);
        animation.Start();
        Assert.Equal(source.transform.position, hand.transform.position);
        Assert.Equal(-hand.State.OffsetFromTarget, hand.Icon.transform.localPosition);
        // The hand follows the moved source within 12 frames while the click animation moves the
        // icon; Stop puts the icon back.
        source.transform.position += Vector3.up;
        GameBoot.Frames(12);
        Assert.Equal(source.transform.position, hand.transform.position);
        Assert.NotEqual(-hand.State.OffsetFromTarget, hand.Icon.transform.localPosition);
        animation.Stop();
        Assert.Equal(-hand.State.OffsetFromTarget, hand.Icon.transform.localPosition);

        source.transform.position -= Vector3.up;
        // Source is at world (100.2, 0, 0) and target at (99.8, 0.4, 0), so after 30 frames the
        // hand must be within 0.02 of (100, 0.2, 0), and on the target after 62.
        animation = new HandCursorDragAndDropAnimation("HandSource", "HandTarget", HandCursorDirectionType.LEFT);
        animation.Start();
        GameBoot.Frames(30);
        Assert.True(Vector3.Distance(hand.transform.position, (source.transform.position + target.transform.position) / 2) < 0.02f);
        GameBoot.Frames(32);
        Assert.True(Vector3.Distance(hand.transform.position, target.transform.position) < 0.001f);
        animation.Stop();
        // Stopping the drag returns the hand to the source.
        Assert.Equal(source.transform.position, hand.transform.position);

        // A swipe to the right moves the hand along x only: y stays the same to 4 decimal places.
        animation = new HandCursorSwipeAnimation("HandSource", HandCursorDirectionType.RIGHT_BOTTOM, Vector3.right);
        animation.Start();
        var start = hand.transform.position;
        GameBoot.Frames(62);
        Assert.True(hand.transform.position.x > start.x);
        Assert.Equal(start.y, hand.transform.position.y, 4);
        animation.Stop();
        Object.Destroy(camera.gameObject);
    }

    [Fact]
    public void J32_AngleVisualizerLaysOutTheStrategysCreepsAroundThePlanet()
    {
        GameBoot.Ensure();
        // The prefab is kept inactive so the template itself is never a live creep; only its
        // copies are.
        var prefab = new GameObject("CreepPrefab");
        prefab.SetActive(false);
        var creep = prefab.AddComponent<SpaceShip>();
        creep.View = Child(prefab, "View", Vector3.zero).AddComponent<MeshRenderer>();
        creep.View.sharedMaterial = new Material((Shader)null) { color = Color.white };
        creep.CoinsLabel = Child(prefab, "Coins", Vector3.zero).AddComponent<UILabel>();
        var root = new GameObject("AngleEditor");
        // The root stays inactive until every field is set, then is activated so the visualizer
        // starts fully wired.
        root.SetActive(false);
        var visualizer = root.AddComponent<AngleStrategyVisualizer>();
        visualizer.Prefab = creep;
        visualizer.Container = Child(root, "Container", Vector3.zero);
        visualizer.Creeps = new List<CreepBase>();
        visualizer.DefenceGroups = new[] { DefencesGroupType.Half, DefencesGroupType.TwoQuarters }
            .Select(type => Child(root, type.ToString(), Vector3.zero).AddComponent<ASVDefenceGroup>()).ToList();
        // Only the second group's type is set; the first keeps its default.
        visualizer.DefenceGroups[1].DefencesGroupType = DefencesGroupType.TwoQuarters;
        visualizer.DefencesGroupType = DefencesGroupType.TwoQuarters;
        // The second strategy of the TwoQuarters template decides how many creeps are laid out and
        // where.
        var strategy = SettingsSingleton<AngleSettings, AngleSettings.PrefabPath>.Instance.GetTemplate(DefencesGroupType.TwoQuarters).Strategies[1];
        visualizer.CurrentStrategy = strategy;
        root.SetActive(true);
        GameBoot.Frames(1);

        // Only the group matching the visualizer's type is active.
        Assert.False(visualizer.DefenceGroups[0].gameObject.activeSelf);
        Assert.True(visualizer.DefenceGroups[1].gameObject.activeSelf);
        Assert.Equal(strategy.Parts.Count, visualizer.Creeps.Count);
        for (var i = 0; i < strategy.Parts.Count; i++)
        {
            // Each creep sits at 5 degrees per unit of its part and radius 70 + 40 * index: part 3
            // at index 1 gives 15 degrees and radius 110, about (106.25, 28.47).
            var expected = Quaternion.Euler(0, 0, 5 * strategy.Parts[i]) * Vector3.right * (70 + 40 * i);
            Assert.True(Vector3.Distance(expected, visualizer.Creeps[i].transform.localPosition) < 0.01f);
            // Labels carry the index, and parts listed in SpecPartIndicies are coloured red, the
            // rest white.
            Assert.Equal(i.ToString(), visualizer.Creeps[i].CoinsLabel.text);
            Assert.Equal(strategy.SpecPartIndicies.Contains(i) ? Color.red : Color.white, visualizer.Creeps[i].View.sharedMaterial.color);
        }

        // Switching strategy and group must rebuild the creeps: the old first creep is destroyed,
        // the Half group turns on and the new first creep has alpha 0.5.
        var first = visualizer.Creeps[0];
        visualizer.CurrentStrategy = SettingsSingleton<AngleSettings, AngleSettings.PrefabPath>.Instance.GetTemplate(DefencesGroupType.Half).Strategies[0];
        visualizer.DefencesGroupType = DefencesGroupType.Half;
        GameBoot.Frames(1);
        // Compared with == rather than Assert.Null, since a destroyed Unity object equals null
        // while the reference itself is not null.
        Assert.True(first == null);
        Assert.True(visualizer.DefenceGroups[0].gameObject.activeSelf);
        Assert.Equal(0.5f, visualizer.Creeps[0].View.sharedMaterial.color.a);
        Object.Destroy(root);
        Object.Destroy(prefab);
    }

    /// <summary>
    /// Parents first, then sets localPosition, so the given position is relative to the parent
    /// whatever world position the child had.
    /// </summary>
    private static GameObject Child(GameObject parent, string name, Vector3 localPosition)
    {
        var child = new GameObject(name);
        child.transform.parent = parent.transform;
        child.transform.localPosition = localPosition;
        return child;
    }
}
