/*
 * Drives the booted game's start screen through player journeys: buying a locked level on each
 * store, signing in and out of a social account, taking a gift and tripling it with a rewarded
 * video, answering a newer published version, and swiping between levels. Each test builds only
 * the scene objects its controllers read, using small helpers that make child objects and wire
 * their fields. It then steps frames through GameBoot so that coroutines, fades and server replies
 * run. All tests share one booted game and its singletons, so the tests reset much of the state
 * they change in finally blocks. Every test ends by asserting that no exception was logged after
 * its starting log position.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Reflection;
using Assets.ArgoFramework.Scripts.Core.Events.Impl.AreaEvents;
using Assets.ArgoFramework.Scripts.Core.Events.Impl.GlobalEvents;
using Assets.ArgoFramework.Scripts.Core.PlatformConfigurations;
using Assets.Extensions.Argo.AndroidNative.AndroidNativeSocial.Extension.StansAssetsCommon;
using Assets.ArgoFramework.Scripts.Core.Singletons;
using Assets.ArgoFramework.Scripts.Core.Versification;
using Assets.ArgoFramework.Scripts.Core.SocialPlatforms;
using Assets.ArgoFramework.Scripts.Core.Ads;
using Assets.Scripts.CommonImpl.Ads;
using Assets.Scripts.CommonImpl.Billing;
using Assets.Scripts.CommonImpl.Players;
using Assets.Scripts.CommonImpl.SocialPlatforms;
using Assets.Scripts.CommonImpl.Subscenes;
using Assets.Scripts.Scenes;
using Assets.Scripts.Scenes.ExternalStartScreenScene;
using Assets.Scripts.Scenes.ExternalStartScreenScene.Gifts;
using Assets.Scripts.Scenes.Levels;
using Assets.Scripts.Scenes.Levels.LevelDependents;
using Assets.Scripts.Scenes.Levels.LevelDependents.LockingDependents;
using Assets.Scripts.Scenes.MainScene.Subscenes.GameOverPanel;
using Assets.Scripts.Scenes.MainScene.Subscenes.SelectSkinPanel;
using Assets.Scripts.CommonImpl.Players.Statistics;
using Assets.Scripts.Scenes.CreepSceneLoaders;
using Assets.Scripts.Tracking;
using UnityEngine;
using Xunit;

public class StartScreenTests
{
    /// <summary>
    /// The booted game, past its first scene request (whose load drops the scene objects made before it).
    /// </summary>
    internal static void Boot()
    {
        // Ensure has an empty body; calling it only guarantees that GameBoot's static constructor,
        // which does the boot, has run before any test code.
        GameBoot.Ensure();
        GameBoot.Frames(60);
    }

    /// <summary>
    /// The store of another build: the platform settings name it, the billing manager picks its provider again.
    /// </summary>
    internal static void UseStore(PlatformType store)
    {
        PlatformSettings.Instance.PlatformType = store;
        // Clears the private configuration field by reflection so that the settings object does
        // not keep the value it held for the previous store type.
        typeof(PlatformSettings).GetField("configuration", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(PlatformSettings.Instance, null);
        var billing = Singleton<CreepBillingManager>.Instance;
        // Invokes the billing manager's Init method by name, then gives it 10 frames, so that it
        // chooses its provider from the store just set.
        billing.gameObject.SendMessage("Init", billing.gameObject);
        GameBoot.Frames(10);
    }

    [Fact]
    public void J08_ALockedLevelIsBoughtThroughItsPopupOnlyWhenTheStoreAnswersPaid()
    {
        Boot();
        var pos = GameBoot.Log.Count;
        const string sku = "com.bradator.defendtheplanet.iap.level3";
        // The three arrays are indexed together: paid[i] and owned[i] belong to the store named by
        // stores[i], so they must keep the same order.
        var paid = new[] { AndroidInAppPurchaseManager.Paid, com.amazon.device.iap.cpt.AmazonIapV2Impl.Paid, IOSInAppPurchaseManager.Paid };
        var owned = new[] { AndroidInAppPurchaseManager.Owned, com.amazon.device.iap.cpt.AmazonIapV2Impl.Owned, IOSInAppPurchaseManager.Owned };
        var stores = new[] { PlatformType.GooglePlay, PlatformType.Amazon, PlatformType.IOS };
        var player = Singleton<Game>.Instance.Player;
        // True only when this call loaded the popup; the finally block unloads subscenes only in
        // that case.
        var loaded = LoadPopup(ExternalSubscenes.BuyLevel);
        var screen = new GameObject("ExternalStartScreen");
        var button = screen.AddComponent<BuyLevelButtonController>();
        // Empty lists stand where the scene would list the objects to hide and the buttons to
        // animate.
        button.NeedHide = new List<GameObject>();
        button.AnimatableButtons = new List<AnimatableButton>();
        // Saved so that the finally block can put back the level's achieved flag after the
        // purchases.
        var reached = player.LevelResults[2].IsAchieved;
        // Level index 2 is the level the button offers, and the same index that IsSatisfy(2)
        // checks.
        SharedPlayer.CurrentLevel = 2;
        try
        {
            for (var i = 0; i < stores.Length; i++)
            {
                UseStore(stores[i]);
                // On pass 0 the store's paid set lacks the sku, so the level must stay
                // unsatisfied. The Add at the end of the pass puts the sku in, so pass 1 must
                // unlock the level.
                for (var pay = 0; pay < 2; pay++)
                {
                    button.OnClick();
                    GameBoot.Frames(60);
                    // The 60 frames before this let the popup open; its buy button then asks the
                    // current store.
                    Singleton<SubsceneManager>.Instance.GetSubsceneController<BuyLevelPopupController>(ExternalSubscenes.BuyLevel).OnBuyButtonClick();
                    GameBoot.Frames(60);
                    // The popup closes whether or not the store answered paid.
                    Assert.False(Singleton<SubsceneManager>.Instance.IsSubsceneActive(ExternalSubscenes.BuyLevel));
                    Assert.True(player.IsSatisfy(2) == (pay == 1), stores[i] + (pay == 1 ? " paid" : " unpaid"));
                    // The closing popup locks the UI colliders, so the next click has to wait
                    // until they are released.
                    UntilUnblocked();
                    paid[i].Add(sku);
                }
                // Undoes the purchase and empties this store's sets, so the next store also starts
                // with an unpaid first pass.
                player.BuyedProductTypes.Remove(ProductType.Level3);
                paid[i].Clear();
                owned[i].Clear();
            }
        }
        finally
        {
            SharedPlayer.CurrentLevel = 0;
            player.LevelResults[2].IsAchieved = reached;
            // Puts back the Google Play provider for the tests that follow.
            UseStore(PlatformType.GooglePlay);
            UnityEngine.Object.Destroy(screen);
            if (loaded)
                Singleton<SubsceneManager>.Instance.UnloadSubscenes();
            // The two frames let the destroy and the unload take effect before the exception
            // check.
            GameBoot.Frames(2);
        }
        // pos was taken after Boot, so only exceptions logged during this test, cleanup included,
        // count.
        Assert.Empty(GameBoot.ExceptionsSince(pos));
    }

    [Fact]
    public void J17_SignInTakesOrMergesTheDeviceProgressAndSignOutGoesBackToTheDeviceProfile()
    {
        Boot();
        var pos = GameBoot.Log.Count;
        var players = Singleton<CreepPlayerManager>.Instance;
        var social = Singleton<CreepSocialManager>.Instance;
        // Signs out of every available platform so that the test starts on the device profile.
        social.Deauthorize(social.GetAvailablePlatforms());
        GameBoot.Frames(20);
        var device = players.CurrentPlayer;
        // A marker value: 17 coins on the device, traced through each sign-in and sign-out below.
        device.CoinsCount = 17;
        try
        {
            // Sets the account that the next sign-in returns; the id is checked against the stored
            // player data.
            Facebook.Unity.FB.SetAccount("j17", "Ann");
            social.Authorize(false, false, SocialPlatformType.Facebook);
            GameBoot.Frames(20);
            // The first sign-in makes a new player object that takes the device's 17 coins, and
            // the stored data records the account id.
            Assert.NotSame(device, players.CurrentPlayer);
            Assert.Equal(17, players.CurrentPlayer.CoinsCount);
            Assert.Contains(players.PlayerDatas, data => data.ContainsID(SocialPlatformType.Facebook, "j17"));

            social.Deauthorize(SocialPlatformType.Facebook);
            GameBoot.Frames(20);
            // After sign-out the current player is the device profile again, which now holds 0
            // coins.
            Assert.Equal(0, players.CurrentPlayer.CoinsCount);

            // Progress made meanwhile on the device is merged into the account's.
            players.CurrentPlayer.CoinsCount = 5;
            players.CurrentPlayer.BuyedProductTypes.Add(ProductType.Level3);
            social.Authorize(false, false, SocialPlatformType.Facebook);
            GameBoot.Frames(20);
            // The coins keep the account's 17 rather than the device's 5 or a sum of 22, while the
            // bought level from the device is added.
            Assert.Equal(17, players.CurrentPlayer.CoinsCount);
            Assert.Contains(ProductType.Level3, players.CurrentPlayer.BuyedProductTypes);
        }
        finally
        {
            // Removes the bought level and signs out, so the device profile returns to 0 coins;
            // the check after the finally block confirms this.
            players.CurrentPlayer.BuyedProductTypes.Remove(ProductType.Level3);
            Facebook.Unity.FB.SetAccount(null, null);
            social.Deauthorize(SocialPlatformType.Facebook);
            GameBoot.Frames(20);
        }
        Assert.Equal(0, players.CurrentPlayer.CoinsCount);
        Assert.Empty(GameBoot.ExceptionsSince(pos));
    }

    internal static T Child<T>(GameObject parent, string name, bool active = true) where T : Component
    {
        var go = new GameObject(name);
        // The active state is set before the component is added, so an inactive tree can be built
        // and wired before its components wake.
        go.SetActive(active);
        go.transform.parent = parent.transform;
        return go.AddComponent<T>();
    }

    internal static GiftBox Box(GameObject parent, string name)
    {
        var box = Child<GiftBox>(parent, name);
        // Each gift box needs both renderers, its cap and its body.
        box.Cap = Child<MeshRenderer>(box.gameObject, "Cap");
        box.Box = Child<MeshRenderer>(box.gameObject, "Box");
        return box;
    }

    /// <summary>
    /// The start screen's gift button as the scene holds it, under the screen's camera; asleep until activated.
    /// </summary>
    internal static GiftController GiftButton(GameObject screen)
    {
        // Created inactive so that every view field below is wired before the controller wakes.
        var gift = Child<GiftController>(screen, "Gift", false);
        gift.GiftViewCanNotTake = Child<GiftViewCanNotTake>(gift.gameObject, "CanNotTake");
        gift.GiftViewCanNotTake.Box = Box(gift.GiftViewCanNotTake.gameObject, "Box");
        gift.GiftViewCanNotTake.Sprite = Child<UISprite>(gift.GiftViewCanNotTake.gameObject, "Sprite");
        // The progress bar gets a widget on its own object plus a count sprite and a label as
        // children.
        var bar = gift.GiftViewCanNotTake.ProgressBar = Child<GiftProgressBar>(gift.GiftViewCanNotTake.gameObject, "Progress");
        bar.Widget = bar.gameObject.AddComponent<UIWidget>();
        bar.CountSprite = Child<UISprite>(bar.gameObject, "Count");
        bar.Label = Child<UILabel>(bar.gameObject, "Label");
        gift.GiftViewCanTake = Child<GiftViewCanTake>(gift.gameObject, "CanTake");
        gift.GiftViewCanTake.Box = Box(gift.GiftViewCanTake.gameObject, "Box");
        // The collider on the can-take box is the view's click target.
        gift.GiftViewCanTake.Collider = gift.GiftViewCanTake.Box.gameObject.AddComponent<BoxCollider>();
        // Empty widget and button lists stand where the scene would list them.
        gift.ButtonContext = new GiftController.ButtonContextClass { Widgets = new List<UIWidget>(), AnimatableButtons = new List<AnimatableButton>() };
        return gift;
    }

    [Fact]
    public void J09_AGiftIsTakenOnceItsProgressIsReachedAndAVideoTriplesItsBoosters()
    {
        Boot();
        var pos = GameBoot.Log.Count;
        const string popup = "Prefabs/Subscenes/BoosterGiftRoot";
        var subscenes = Singleton<SubsceneManager>.Instance;
        var loaded = LoadPopup(popup);
        var screen = new GameObject("ExternalStartScreen");
        // The screen gets a camera because the gift button is meant to sit under the screen's
        // camera.
        screen.AddComponent<Camera>();
        var button = GiftButton(screen);
        button.gameObject.SetActive(true);
        var player = Singleton<Game>.Instance.Player;
        var progress = player.GiftProgress;
        var index = progress.GiftIndex;
        // Both booster counts are saved for the finally block; their sum is the baseline for the
        // gain.
        var (defence, bombs) = (player.Boosters[BoosterType.Defence], player.Boosters[BoosterType.BombDefence]);
        var boosters = defence + bombs;
        try
        {
            // With progress below NeedScore, the take click must leave the gift index unchanged.
            button.UpdateView(false);
            button.OnTakeClick(false, false);
            ChartboostSDK.Chartboost.HasRewardedVideos = ChartboostSDK.Chartboost.RewardCompleted = true;
            // Waits at most 1200 frames (20 s at the default step) for the ad selection to find a
            // rewarded-video provider.
            for (var i = 0; i < 1200 && AdsSelectionStrategy.Current.SelectRewardedVideo() == AdsProviderType.Undefined; i++)
                GameBoot.Frames(1);
            Assert.Equal(index, progress.GiftIndex);

            // Filling the progress exactly to NeedScore makes the gift takeable.
            progress.CurrentProgress = progress.NeedScore;
            button.UpdateView(false);
            button.OnTakeClick(false, false);
            GameBoot.Frames(120);
            // Taking the gift advances the index by one, resets the progress to 0, opens the popup
            // and schedules the ready notification.
            Assert.Equal(index + 1, progress.GiftIndex);
            Assert.Equal(0, progress.CurrentProgress);
            Assert.True(subscenes.IsSubsceneActive(popup));
            // The gift is the booster gain over the saved sum, expected to be 1 or 2 boosters.
            var gift = player.Boosters[BoosterType.Defence] + player.Boosters[BoosterType.BombDefence] - boosters;
            Assert.InRange(gift, 1, 2);
            Assert.Contains(SA_Singleton<AndroidNotificationManager>.Instance.Scheduled.Values, n => n.Title == "Your gift is ready!");
            Assert.False(progress.CanTakeGift());

            // The rewarded video triples the gift.
            subscenes.GetSubsceneController<BoosterGiftPopupController>(popup).OnShowVideo();
            ChartboostSDK.Chartboost.HasRewardedVideos = false; // no ad after the one shown stays loaded
            GameBoot.Frames(180);
            Assert.False(subscenes.IsSubsceneActive(popup));
            // The total gain must be three times the gift, for example 2 becomes 6, which means
            // the video adds twice the gift once more.
            Assert.Equal(3 * gift, player.Boosters[BoosterType.Defence] + player.Boosters[BoosterType.BombDefence] - boosters);
            // The closing popup locks the UI until its fade ends.
            UntilUnblocked();
        }
        finally
        {
            // Clears both rewarded-video flags so that later tests find no ad.
            ChartboostSDK.Chartboost.HasRewardedVideos = ChartboostSDK.Chartboost.RewardCompleted = false;
            player.Boosters[BoosterType.Defence] = defence;
            player.Boosters[BoosterType.BombDefence] = bombs;
            UnityEngine.Object.Destroy(screen);
            if (loaded)
                subscenes.UnloadSubscenes();
            GameBoot.Frames(2);
        }
        Assert.Empty(GameBoot.ExceptionsSince(pos));
    }

    /// <summary>
    /// The popup subscene as the main scene loads it; false when it was loaded already.
    /// </summary>
    internal static bool LoadPopup(string popup)
    {
        // A controller already present means the popup is loaded, so the call neither loads it nor
        // claims it for unloading.
        if (Singleton<SubsceneManager>.Instance.GetSubsceneController<ISubsceneObjectController>(popup) != null)
            return false;
        // An empty list plus this popup path loads just the popup.
        Singleton<SubsceneManager>.Instance.LoadSubscenes(new List<Subscene>(), popup);
        return true;
    }

    /// <summary>
    /// Steps frames until the closing popup has given the UI back (its fade ends, then it unblocks), at most 10 s.
    /// </summary>
    internal static void UntilUnblocked()
    {
        var overlie = Assets.ArgoFramework.Scripts.Core.IoC.IoCContainer.GetInstance<IOverlieController>();
        // At most 600 frames of 1/60 s each, which gives the 10 s limit; the assert fails if the
        // colliders are still locked then.
        for (var i = 0; i < 600 && overlie.IsAllCollidersLocked(); i++)
            GameBoot.Frames(1);
        Assert.False(overlie.IsAllCollidersLocked());
    }

    [Fact]
    public void J10_ANewerPublishedVersionOpensItsPopupWhoseButtonOpensTheStorePage()
    {
        Boot();
        var pos = GameBoot.Log.Count;
        const string popup = "Prefabs/Subscenes/NewVersionRoot";
        var loaded = LoadPopup(popup);
        // The file sits under the Data/Server folder that GameBoot hands to the server at boot, so
        // the version loader fetches it from there.
        var file = Path.Combine(AppContext.BaseDirectory, "Data", "Server", "defendtheplanet-version", "version.txt");
        Directory.CreateDirectory(Path.GetDirectoryName(file));
        // 9.0.1 is the published version the loader must read back, trailing newline removed.
        File.WriteAllText(file, "9.0.1\n");
        var screen = new GameObject("ExternalStartScreen");
        var button = screen.AddComponent<NewVersionButtonController>();
        button.NeedHide = new List<GameObject>();
        button.AnimatableButtons = new List<AnimatableButton>();
        // The count of opened rating pages before the test; the popup's button must add exactly
        // one.
        var rated = AndroidNativeUtility.OpenedRatingPages.Count;
        try
        {
            AzureVersionLoader.Instance.LoadVersion();
            GameBoot.Frames(20);
            Assert.Equal("9.0.1", AzureVersionLoader.Instance.Version);

            // VerifyVersion returns true for the newer published version and opens the popup.
            Assert.True(button.VerifyVersion());
            GameBoot.Frames(60);
            Assert.True(Singleton<SubsceneManager>.Instance.IsSubsceneActive(popup));
            Singleton<SubsceneManager>.Instance.GetSubsceneController<NewVersionPopupController>(popup).OnOpenNewVersion();
            GameBoot.Frames(60);
            Assert.False(Singleton<SubsceneManager>.Instance.IsSubsceneActive(popup));
            Assert.Equal(rated + 1, AndroidNativeUtility.OpenedRatingPages.Count);
            // Opening the store page also marks the player as rated, so the finally block resets
            // that flag.
            Assert.True(SharedPlayer.IsRated);
            UntilUnblocked();
        }
        finally
        {
            // Deletes the version file so that later tests do not read a newer published version.
            File.Delete(file);
            SharedPlayer.IsRated = false;
            UnityEngine.Object.Destroy(screen);
            if (loaded)
                Singleton<SubsceneManager>.Instance.UnloadSubscenes();
            GameBoot.Frames(2);
        }
        Assert.Empty(GameBoot.ExceptionsSince(pos));
    }

    /// <summary>
    /// A swipe on the start screen's level area, released with the given sideways movement.
    /// </summary>
    private static void swipe(float x)
    {
        // Only the END event is raised, carrying the full movement; a negative x gives LEFT, which
        // the level test expects to move to the next level.
        GlobalEventManager.Instance.Raise(new SwipeAreaEvent("LevelSwipeArea", SwipeTouchEventType.END,
            x < 0 ? SwipeTouchEventDirection.LEFT : SwipeTouchEventDirection.RIGHT, new Vector2(x, 0)));
        // The 120 frames let the level switch and the camera move finish.
        GameBoot.Frames(120);
    }

    /// <summary>
    /// A finger dragged sideways over the planet; true when the current planet turned.
    /// </summary>
    private static bool drag(DragCarousel drag, Camera camera)
    {
        var axis = LevelsController.Instance.CurrentPlanet.Axis;
        // The planet axis rotation before the drag, compared against the rotation after OnDrag.
        var before = axis.rotation;
        drag.gameObject.SendMessage("OnPress", true);
        // OnDrag reads the current touch and camera, so both are set just for that call and
        // cleared afterwards.
        UICamera.currentTouch = new UICamera.MouseOrTouch { pos = new Vector2(340, 500), delta = new Vector2(400, 0) };
        UICamera.currentCamera = camera;
        drag.gameObject.SendMessage("OnDrag", new Vector2(400, 0));
        UICamera.currentTouch = null;
        UICamera.currentCamera = null;
        // Measured before the release and the 30 frames, so only the drag itself counts; anything
        // above 1 degree counts as turned.
        var turned = Quaternion.Angle(before, axis.rotation) > 1f;
        drag.gameObject.SendMessage("OnPress", false);
        GameBoot.Frames(30);
        return turned;
    }

    [Fact]
    public void J07_SwipesMoveThroughTheLevelsAndALockedLevelCannotBeDragged()
    {
        Boot();
        var pos = GameBoot.Log.Count;
        var levels = LevelsController.Instance;
        var player = Singleton<Game>.Instance.Player;
        // Level 1 gets 2 stars and 40 best coins, which the label and score asserts below check.
        player.LevelResults[1].SetValue(LevelStatisticKey.StarsCount, 2);
        player.LevelResults[1].SetValue(LevelStatisticKey.MaxCoins, 40);
        // Of the main scene, only the camera's tracker runs; the game controller sleeps (its own parts are not made).
        var main = new GameObject("MainScene");
        var game = Child<GameController>(main, "Game", false);
        game.BackgroundController = game.gameObject.AddComponent<BackgroundController>();
        Singleton<Game>.Instance.GameController = game;
        var tracker = Child<Tracker>(main, "Tracker");
        // The tracker centres this object; after a swipe its centre must match the camera
        // direction's centre for the level.
        tracker.ContentToCenter = main;
        var screen = new GameObject("ExternalStartScreen");
        var camera = screen.AddComponent<Camera>();
        camera.orthographic = true;
        var start = Child<ExternalStartScreenSceneController>(screen, "Controller");
        start.Content = new List<GameObject>();
        start.AnimatableButtons = new List<AnimatableButton>();
        start.ScoreController = Child<ScoreController>(screen, "Score");
        start.ScoreController.GiftController = GiftButton(screen);
        start.ScoreController.GiftController.gameObject.SetActive(true);
        var best = start.ScoreController.Best = Child<ScoreButton>(screen, "Best", false);
        best.Widgets = new List<GameObject>();
        best.Value = Child<UILabel>(best.gameObject, "Value");
        best.gameObject.SetActive(true);
        start.AllStarsLabel = Child<UILabel>(screen, "AllStars");
        var locked = Child<LockingDepenentLevelDependent>(screen, "Lock");
        // The lock object should show only while the current level is locked: hidden on level 1,
        // shown on level 2.
        locked.OnLocked = true;
        start.LevelDependents = new LevelDependent[] { locked };
        var planetDrag = Child<DragCarousel>(screen, "Drag");
        start.DragCarousels = new List<DragCarousel> { planetDrag };
        // A distance of 10 is the only camera direction setting given; the Centers it builds are
        // compared with the tracker.
        start.CameraDirection = new CameraDirection { Distance = 10 };
        try
        {
            // Binds the loader to this test's tracker and controller before the controller's
            // OnSceneReady coroutine runs.
            CreepSceneLoader.Instance.Initialize(CreepSceneName.Start, tracker, start);
            start.StartCoroutine(start.OnSceneReady());
            GameBoot.Frames(5);
            // Level 2 is unbought and shows the locked material, while level 1 shows the material
            // for its 2 stars.
            Assert.Same(levels.Planets[2].LockedMaterial, levels.Planets[2].ViewRenderer.sharedMaterial);
            Assert.Same(levels.Planets[1].StarsMaterials[2], levels.Planets[1].ViewRenderer.sharedMaterial);
            // The all-stars label sums the stars over the levels, which here come only from level
            // 1's 2.
            Assert.Equal("2", start.AllStarsLabel.text);
            Assert.True(drag(planetDrag, camera));

            swipe(-200);
            Assert.Equal(1, SharedPlayer.CurrentLevel);
            Assert.Equal("40", best.Value.text);
            Assert.False(locked.gameObject.activeSelf);
            Assert.Equal(tracker.Value.Center, start.CameraDirection.Centers[1]);
            Assert.True(drag(planetDrag, camera));

            swipe(-200);
            Assert.Equal(2, SharedPlayer.CurrentLevel);
            Assert.True(locked.gameObject.activeSelf);
            // On the locked level 2 a drag must not turn the planet.
            Assert.False(drag(planetDrag, camera));

            swipe(200);
            Assert.Equal(1, SharedPlayer.CurrentLevel);
            swipe(-200);
            swipe(-200);
            // The asserts trace swipes right from 2 to 1, then left to 2 and on to 0.
            Assert.Equal(0, SharedPlayer.CurrentLevel);
        }
        finally
        {
            SharedPlayer.CurrentLevel = 0;
            player.LevelResults[1].SetValue(LevelStatisticKey.StarsCount, 0);
            player.LevelResults[1].SetValue(LevelStatisticKey.MaxCoins, 0);
            UnityEngine.Object.Destroy(screen);
            UnityEngine.Object.Destroy(main);
            // Clears what this test attached to the shared Game so that later tests do not reach
            // destroyed objects.
            Singleton<Game>.Instance.GameController = null;
            // Clears the loader's static instance by reflection, so the loader bound here to this
            // test's objects is not reused.
            typeof(CreepSceneLoader).GetField("instance", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
            GameBoot.Frames(2);
        }
        Assert.Empty(GameBoot.ExceptionsSince(pos));
    }
}
