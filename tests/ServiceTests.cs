// Service jobs J18-J27: each through the game's managers, providers and plugins as the platform configuration joins
// them, on the SDK stand-ins and the game-server stand-in over tests/Data/Server.
using System;
using System.Linq;
using System.Reflection;
using System.Threading;
using Assets.ArgoFramework.Scripts.Core.Ads;
using Assets.ArgoFramework.Scripts.Core.PlatformConfigurations;
using Assets.ArgoFramework.Scripts.Core.Plugins;
using Assets.ArgoFramework.Scripts.Core.Clouds;
using Assets.ArgoFramework.Scripts.Core.Clouds.Datas;
using Assets.ArgoFramework.Scripts.Core.Events.Impl.AreaEvents;
using Assets.ArgoFramework.Scripts.Core.Events.Impl.GlobalEvents;
using Assets.Extensions.Argo.IOSNative.CloudProviers;
using Assets.ArgoFramework.Scripts.Core.Singletons;
using Assets.ArgoFramework.Scripts.Core.SocialPlatforms;
using Assets.ArgoFramework.Scripts.Core.SocialPlatforms.Features.Posts;
using Facebook.Unity;
using Assets.Scripts.CommonImpl.SocialPlatforms;
using Assets.ArgoFramework.Scripts.Core.VarServers;
using Assets.Scripts.CommonImpl;
using Assets.Scripts.CommonImpl.Ads;
using Assets.Scripts.CommonImpl.Billing;
using Assets.Scripts.CommonImpl.PlatformConfigurations;
using Assets.Extensions.Argo.Facebook;
using Assets.Scripts.CommonImpl.Notifications;
using Assets.Scripts.CommonImpl.Players;
using Assets.Scripts.CommonImpl.ServerAssets.Updaters.Ads;
using Assets.Scripts.CommonImpl.Subscenes;
using Assets.Scripts.Scenes.Gifts;
using Assets.ArgoFramework.Scripts.Core.Notifications;
using Assets.Extensions.Argo.AndroidNative.AndroidNativeSocial.Extension.StansAssetsCommon;
using Assets.Scripts.CommonImpl.Players.Statistics;
using Assets.Scripts.Scenes;
using GameAnalyticsSDK;
using UnityEngine;
using UnityEngine.Internal;
using Xunit;

public class ServiceTests
{
    /// <summary>
    /// Steps frames (with real time for the stand-ins' HTTP) until the condition holds or the time is out.
    /// </summary>
    public static bool Until(Func<bool> condition, int seconds = 10)
    {
        // The condition is checked before any frame is stepped, so one that already holds returns
        // true at once. False comes only after the deadline passes with the condition still false.
        var end = DateTime.UtcNow.AddSeconds(seconds);
        while (!condition())
        {
            if (DateTime.UtcNow > end) return false;
            // Steps one frame, passing 0.1f as the second argument, then sleeps the thread for 5
            // ms before checking again.
            GameBoot.Frames(1, 0.1f);
            Thread.Sleep(5);
        }
        return true;
    }

    /// <summary>
    /// Keyed by manager type and platform, so each pair is built once and reused by later facts;
    /// nothing ever removes an entry.
    /// </summary>
    static readonly System.Collections.Generic.Dictionary<(Type, PlatformType), MonoBehaviour> devices = new();

    /// <summary>
    /// The platform players of the run: a Google Play Games, Game Center or GameCircle connection stays for the
    /// whole run (the game's sign-out only forgets the user).
    /// </summary>
    static ServiceTests()
    {
        // The accounts are set before any fact runs, so later sign-ins on these platforms find the
        // users with IDs gp, gc and amz.
        GooglePlayManager.SetAccount("gp", "Ann");
        GameCenterManager.SetAccount("gc", "Ann");
        GameCircleSocial.SetAccount("amz", "Ann");
    }

    /// <summary>
    /// The manager T of another device: made once per run on that platform's configuration, as the game makes it
    /// there, and kept like the game's own singletons.
    /// Facebook is left to the main manager: its SDK state is one per process.
    /// </summary>
    public static T Device<T>(PlatformType platform, PlatformConfiguration joined = null) where T : MonoBehaviour
    {
        // A cached manager is returned at once and joined is ignored, so the first call for a pair
        // fixes that manager's configuration.
        if (devices.TryGetValue((typeof(T), platform), out var made)) return (T)made;
        var settings = PlatformSettings.Instance;
        // PlatformSettings keeps its configuration in a private field, read and written by
        // reflection so the new manager sees the other platform's plugins while it initializes.
        var field = typeof(PlatformSettings).GetField("configuration", BindingFlags.NonPublic | BindingFlags.Instance);
        // The main platform type and configuration are saved first, so the finally block can put
        // them back.
        var (type, main) = (settings.PlatformType, field.GetValue(settings));
        settings.PlatformType = platform;
        var configuration = new CreepPlatformConfigurationFactory().GetPlatformConfiguration(platform);
        // Unless a configuration is passed in, the factory's configuration for the platform is
        // used with every FacebookPlugin removed, keeping its BungleID.
        field.SetValue(settings, joined ?? new PlatformConfiguration(configuration.BungleID, configuration.Plugins.Where(plugin => !(plugin is FacebookPlugin)).ToArray()));
        try
        {
            // The name joins platform and manager type, for example "IOS CreepSocialManager".
            var manager = new GameObject(platform + " " + typeof(T).Name).AddComponent<T>();
            // Keeps the cached manager alive through the scene loads of later facts.
            UnityEngine.Object.DontDestroyOnLoad(manager.gameObject);
            // Init runs while the swapped settings are in place; RequireReceiver makes Unity
            // report an error if nothing on the object receives Init.
            manager.gameObject.SendMessage("Init", manager.gameObject, SendMessageOptions.RequireReceiver);
            devices[(typeof(T), platform)] = manager;
            return manager;
        }
        finally
        {
            // Restored even when Init throws, so the main managers keep reading their own
            // platform.
            settings.PlatformType = type;
            field.SetValue(settings, main);
        }
    }

    [Fact]
    public void J18_AdsChosenAndCappedByTheRemoteStrategiesAndOffAfterRemoveAds()
    {
        GameBoot.Ensure();
        // The interstitial cap of 2 appears only once the remote strategy vars have been applied,
        // so everything below waits for it.
        Assert.True(Until(() => ShowingAdsStragy.CurrentInterstitial.MaxAdsInSessionCount == 2));
        var ads = Singleton<CreepAdsManager>.Instance;
        // AppLovin now reports an interstitial, and the fact waits up to 20 s for its first
        // processing slot to reach Loaded.
        AppLovin.HasInterstitial = true;
        Assert.True(Until(() => ads.GetInterstitialAdsProcessingTypes(AdsProviderType.AppLovin)[0] == AdsProcessingType.Loaded, 20));
        // Resetting the session counter lets the session cap start from zero for the two show
        // attempts below.
        ShowAdsHelper.RefreshSessionsCounter();
        GoogleMobileAds.Api.TestAds.HasBanners = true;
        ads.ShowGoogleAdsBanner(false);
        var shown = ShowAdsHelper.AdsInDayShowed;
        var events = GameAnalytics.Events.Count;
        // Two attempts at the same position, yet the day counter must rise by exactly one.
        ShowAdsHelper.TryShowAds(ShowingAdsPosition.AfterShowMenu);
        ShowAdsHelper.TryShowAds(ShowingAdsPosition.AfterShowMenu);
        // The GameAnalytics count taken above limits the search to events logged after these
        // shows.
        Assert.True(Until(() => GameAnalytics.Events.Skip(events).Contains("design:Ads:AppLovin:Int:Show:Success")));
        Assert.Equal(shown + 1, ShowAdsHelper.AdsInDayShowed);
        AppLovin.HasInterstitial = false;
        // The banner asked for earlier does not reach Loaded within one second; the second
        // ShowGoogleAdsBanner call below is what loads it.
        Assert.False(Until(() => ads.GetBannerAdsProcessingTypes(AdsProviderType.GoogleAds)[0] == AdsProcessingType.Loaded, 1));
        ads.ShowGoogleAdsBanner(false);
        Assert.True(Until(() => ads.GetBannerAdsProcessingTypes(AdsProviderType.GoogleAds)[0] == AdsProcessingType.Loaded));

        // Every rewarded network now has an ad and a completed reward, so each show in the loop
        // can succeed.
        ChartboostSDK.Chartboost.HasRewardedVideos = ChartboostSDK.Chartboost.RewardCompleted = true;
        AppLovin.HasRewarded = AppLovin.RewardCompleted = Vungle.HasAd = Vungle.AdCompleted = UnityEngine.Advertisements.Advertisement.HasAd = true;
        // Waits until the strategy selects Chartboost; the loop then starts with that selection,
        // followed by AppLovin, Vungle and UnityAds.
        Assert.True(Until(() => AdsSelectionStrategy.Current.SelectRewardedVideo() == AdsProviderType.Chartboost, 20));
        foreach (var network in new[] { AdsSelectionStrategy.Current.SelectRewardedVideo(), AdsProviderType.AppLovin, AdsProviderType.Vungle, AdsProviderType.UnityAds })
        {
            Assert.True(Until(() => ads.GetRewardedVideoAdsProcessingTypes(network)[0] == AdsProcessingType.Loaded, 20));
            ShowRewardedVideoOperation video = null;
            // The callback hands over the operation once the video ends; it is checked after the
            // availability flags below are updated.
            ads.ShowRewardedVideoWithWaiting(network, op => video = op);
            // The network has no ad after the one shown, so none stays loaded for the later tests.
            ChartboostSDK.Chartboost.HasRewardedVideos &= network != AdsProviderType.Chartboost;
            AppLovin.HasRewarded &= network != AdsProviderType.AppLovin;
            Vungle.HasAd &= network != AdsProviderType.Vungle;
            UnityEngine.Advertisements.Advertisement.HasAd &= network != AdsProviderType.UnityAds;
            // Until is evaluated first, so IsSuccess is read only once the callback has set video.
            Assert.True(Until(() => video != null) && video.IsSuccess);
        }
        ChartboostSDK.Chartboost.RewardCompleted = AppLovin.RewardCompleted = Vungle.AdCompleted = false;

        var billing = Singleton<CreepBillingManager>.Instance;
        // Marking the RemoveAds SKU as paid lets the purchase complete; the player's AdsRemoved
        // then turns ads off and destroys the Google banner.
        AndroidInAppPurchaseManager.Paid.Add(billing.GetProductID(ProductType.RemoveAds));
        billing.BuyItem(ProductType.RemoveAds);
        var player = Singleton<Game>.Instance.Player;
        Assert.True(Until(() => player.AdsRemoved));
        Assert.False(ads.IsAdsEnable);
        Assert.Equal(AdsProcessingType.Destroyed, ads.GetBannerAdsProcessingTypes(AdsProviderType.GoogleAds)[0]);
        GoogleMobileAds.Api.TestAds.HasBanners = false;
        // Undoes the purchase by dropping the product, clearing paid and owned SKUs and enabling
        // ads again, so later facts run with ads on.
        player.BuyedProductTypes.Remove(ProductType.RemoveAds);
        AndroidInAppPurchaseManager.Paid.Clear();
        AndroidInAppPurchaseManager.Owned.Clear();
        ads.IsAdsEnable = true;
    }

    [Fact]
    public void J19_SignInSwitchesTheProfileAndSignOutGoesBack()
    {
        GameBoot.Ensure();
        var social = Singleton<CreepSocialManager>.Instance;
        var players = Singleton<CreepPlayerManager>.Instance;
        // The Facebook account fb19 exists before Authorize, and the wait below expects both
        // Facebook and Google Play users to be signed in.
        FB.SetAccount("fb19", "Ann");
        social.Authorize(false, false);
        Assert.True(Until(() => social.GetCurrentUser(SocialPlatformType.Facebook)?.ID == "fb19" && social.GetCurrentUser(SocialPlatformType.GooglePlay)?.ID == "gp"));
        // Signing in must merge both IDs into one player data entry.
        Assert.True(Until(() => players.PlayerDatas.Any(d => d.ContainsID(SocialPlatformType.Facebook, "fb19") && d.ContainsID(SocialPlatformType.GooglePlay, "gp"))));
        var signedIn = players.CurrentPlayer;
        social.Deauthorize(SocialPlatformType.Facebook, SocialPlatformType.GooglePlay);
        // Once both are signed out, the current player must differ from the signed-in profile.
        Assert.True(Until(() => social.FirstAuthorizedUser() == null && players.CurrentPlayer != signedIn));
        // Clears the Facebook account so later facts start signed out of it.
        FB.SetAccount(null, null);

        // These managers are built from the iOS and Amazon configurations without Facebook, and
        // sign in with the accounts set in the static constructor.
        var ios = Device<CreepSocialManager>(PlatformType.IOS);
        var amazon = Device<CreepSocialManager>(PlatformType.Amazon);
        ios.Authorize(false, false, SocialPlatformType.GameCenter);
        amazon.Authorize(false, false, SocialPlatformType.GameCircle);
        Assert.True(Until(() => ios.GetCurrentUser(SocialPlatformType.GameCenter)?.ID == "gc" && amazon.GetCurrentUser(SocialPlatformType.GameCircle)?.ID == "amz"));
        // On Amazon, sign-out only forgets the user; the account itself stays for later facts.
        amazon.Deauthorize(SocialPlatformType.GameCircle);
        Assert.True(Until(() => amazon.GetCurrentUser(SocialPlatformType.GameCircle) == null));
    }

    [Fact]
    public void J20_ScoresSyncedToPlatformAndServerFriendsScoresLoadedLeaderboardShown()
    {
        GameBoot.Ensure();
        var social = Singleton<CreepSocialManager>.Instance;
        var players = Singleton<CreepPlayerManager>.Instance;
        var defaultPlayer = players.CurrentPlayer;
        // The server maps token-fb20 to user fb20 and already holds a score of 900 for the friend
        // fr20.
        GameBoot.Server.Tokens["token-fb20"] = "fb20";
        GameBoot.Server.Scores["fr20"] = (900, DateTime.UtcNow);
        // fr20 is set as Ann's friend, with the display name Bob checked further down.
        FB.SetAccount("fb20", "Ann", "fr20");
        FB.Users["fr20"] = "Bob";
        const string gpBoard = "CgkIkv__tu4UEAIQEQ";
        // Google Play starts at 5 on this board; the log must show that value being read before
        // the sync sets 777.
        GooglePlayManager.Scores[gpBoard] = 5;
        var log = GameBoot.Log.Count;
        var updated = false;
        // The handler marks each score refresh and is removed later so it does not outlive the
        // fact.
        Action onUpdated = () => updated = true;
        social.OnScoresUpdated += onUpdated;
        social.Authorize(false, false);
        // Waits for the first refresh and for the sign-in to switch the current player.
        Assert.True(Until(() => updated && players.CurrentPlayer != defaultPlayer));
        // A new best of 777 on the first level; updated is cleared first so only the refresh from
        // UpdateSocialIfNeed counts.
        Singleton<Game>.Instance.Player.LevelResults[0].TryUpdateMaxCoins(777, true);
        updated = false;
        social.UpdateSocialIfNeed();
        Assert.True(Until(() => updated));
        social.OnScoresUpdated -= onUpdated;
        // The server now holds 777 under the Facebook user ID, and Google Play's board was raised
        // from 5 to 777.
        Assert.Equal(777, GameBoot.Server.Scores["fb20"].Score);
        Assert.Contains(GameBoot.Log.Skip(log), l => l.Contains("score[GooglePlay] = 5"));
        Assert.Equal(777, GooglePlayManager.Scores[gpBoard]);

        const string board = "com.argostudio.defendtheplanet.gc.lb.score";
        // Game Center starts at 5 for user gc; signing in the iOS manager must raise it to the
        // player's 777.
        GameCenterManager.Scores[board] = new System.Collections.Generic.Dictionary<string, long> { ["gc"] = 5 };
        Device<CreepSocialManager>(PlatformType.IOS).Authorize(false, false, SocialPlatformType.GameCenter);
        Assert.True(Until(() => GameCenterManager.Scores[board]["gc"] == 777));

        var friends = Singleton<Game>.Instance.FriendScoresManager;
        // Clearing the Facebook score cache makes LoadNearFriends fetch again, so fr20's 900 from
        // the server is loaded.
        social.ClearScoreCache(SocialPlatformType.Facebook, LeaderboardType.ScoreOverall);
        friends.LoadNearFriends(10, 10);
        Assert.True(Until(() => friends.FriendScores?.Any(score => score.UserID == "fr20") == true));
        Assert.Equal(900, friends.FriendScores.Single(score => score.UserID == "fr20").Value);
        Assert.Equal("Bob", friends.Friends["fr20"].Name);

        // The leaderboard UI opening on Google Play is recorded in Shown.
        social.ShowLeaderboards();
        Assert.True(Until(() => GooglePlayManager.Shown.Contains("leaderboards")));
        // Signs out and clears the accounts, shown screens and scores so later facts start fresh.
        social.Deauthorize(SocialPlatformType.Facebook, SocialPlatformType.GooglePlay);
        Assert.True(Until(() => social.FirstAuthorizedUser() == null));
        FB.SetAccount(null, null);
        GooglePlayManager.Shown.Clear();
        GooglePlayManager.Scores.Remove(gpBoard);
    }

    [Fact]
    public void J21_AchievementProgressPushedToEachPlatformAndShown()
    {
        GameBoot.Ensure();
        var statistic = Singleton<Game>.Instance.Player.Statistic;
        // The old MaxScore is kept and restored at the end.
        var maxScore = statistic[PlayerStatisticKey.MaxScore];
        // A MaxScore of 60 must unlock the Google Play achievement, set Game Center progress to 60
        // and set GameCircle progress to 100.
        statistic.SetValue(PlayerStatisticKey.MaxScore, 60);
        // The achievement starts as revealed, so a change of state shows the push reached it.
        var gp = new GPAchievement { id = "CgkIkv__tu4UEAIQAQ", state = GPAchievementState.STATE_REVEALED };
        GooglePlayManager.Achievements.Add(gp);
        IOSNativeSettings.Instance.Achievements.Add(new GK_AchievementTemplate { Id = "com.argostudio.defendtheplanet.gc.ac.100point" });
        GameCircleSocial.AchievementProgress["defendtheplanet_50point"] = 0;
        // One manager per platform, each signed in to its own MainPlatformType.
        var devices = new[] { Device<CreepSocialManager>(PlatformType.GooglePlay), Device<CreepSocialManager>(PlatformType.IOS), Device<CreepSocialManager>(PlatformType.Amazon) };
        foreach (var device in devices) device.Authorize(false, false, device.MainPlatformType);
        // Game Center progress is a floating value, so it is compared within 0.01 of 60.
        Assert.True(Until(() => gp.state == GPAchievementState.STATE_UNLOCKED
            && GameCenterManager.AchievementProgress.TryGetValue("com.argostudio.defendtheplanet.gc.ac.100point", out var gc) && Math.Abs(gc - 60) < 0.01
            && GameCircleSocial.AchievementProgress["defendtheplanet_50point"] == 100));
        // Each platform must record its achievements screen as shown.
        foreach (var device in devices) device.ShowAchievements();
        Assert.True(Until(() => GooglePlayManager.Shown.Contains("achievements") && GameCenterManager.Shown.Contains("achievements") && GameCircleSocial.Shown.Contains("achievements")));

        // Restores MaxScore and clears every list and map this fact filled.
        statistic.SetValue(PlayerStatisticKey.MaxScore, maxScore);
        GooglePlayManager.Shown.Clear();
        GameCenterManager.Shown.Clear();
        GameCircleSocial.Shown.Clear();
        GooglePlayManager.Achievements.Clear();
        IOSNativeSettings.Instance.Achievements.Clear();
        GameCircleSocial.AchievementProgress.Clear();
    }

    [Fact]
    public void J22_PostShareInviteAndAppRequestOnEachPlatform()
    {
        GameBoot.Ensure();
        var social = Singleton<CreepSocialManager>.Instance;
        var screenshot = new Texture2D(8, 8);
        FB.SetAccount("fb22", "Ann", "fr22");
        // Posted is cleared so that the count of at least four below covers only this fact's
        // invite, photo, link and request.
        FB.Posted.Clear();
        social.Invite(SocialPlatformType.Facebook);
        // The invite is awaited on its own before the other posts are sent.
        Assert.True(Until(() => FB.Posted.Any(post => post.Key == "AppInvite")));
        social.Post("Beat 777!", screenshot, SocialPlatformType.Facebook);
        social.ShareLink("http://127.0.0.1/game", "Game", "Play it", "http://127.0.0.1/p.png", SocialPlatformType.Facebook);
        string[] requests = null;
        // The response's items are copied, or an empty array is used when there are none, so
        // requests turns non-null on any response; NotEmpty then requires at least one item.
        social.SendAppRequest(new AppRequestParameters("Help me", (string)null, null, new[] { "fr22" }), response => requests = response.Items?.ToArray() ?? new string[0], SocialPlatformType.Facebook);
        Assert.True(Until(() => requests != null && FB.Posted.Count >= 4));
        Assert.NotEmpty(requests);
        Assert.Contains(FB.Posted, post => post.Key == "ShareLink");
        Assert.Contains(FB.Posted, post => post.Key == "AppRequest" && (string)post.Value == "Help me");
        // A photo post may arrive either as SharePhoto or as a me/photos post.
        Assert.Contains(FB.Posted, post => post.Key == "SharePhoto" || post.Key == "me/photos");

        // On Google Play and Game Center, Post goes through the native share, which must record
        // this very texture object.
        social.Post("Beat 777!", screenshot, SocialPlatformType.GooglePlay);
        Assert.True(Until(() => AndroidSocialGate.Shared.Any(share => share.Image == screenshot)));
        Device<CreepSocialManager>(PlatformType.IOS).Post("Beat 777!", screenshot, SocialPlatformType.GameCenter);
        Assert.True(Until(() => IOSSocialManager.Instance.Shared.Any(share => share.Image == screenshot)));

        // Signs out of Facebook and clears its account and posts for later facts.
        social.Deauthorize(SocialPlatformType.Facebook);
        Assert.True(Until(() => social.FirstAuthorizedUser() == null));
        FB.SetAccount(null, null);
        FB.Posted.Clear();
    }

    [Fact]
    public void J23_NotificationPermissionAskedAndGiftNotificationScheduledReplacedCancelled()
    {
        GameBoot.Ensure();
        var android = SA_Singleton<AndroidNotificationManager>.Instance;
        var gift = Singleton<Game>.Instance.Player.GiftProgress;
        // A progress of int.MaxValue makes the gift ready, so TakeGift returns one and a
        // notification is scheduled.
        gift.CurrentProgress = int.MaxValue;
        Assert.NotNull(gift.TakeGift());
        Assert.True(Until(() => GiftNotificationUtils.IsNotificationCreated()));
        // The last scheduled key is taken as the gift notification's ID.
        var first = android.Scheduled.Keys.Last();
        Assert.Equal("Your gift is ready!", android.Scheduled[first].Title);
        // UpdateNotification replaces the notification: the old ID is cancelled, a higher one is
        // scheduled, and that ID is stored in PlayerPrefs.
        gift.UpdateNotification();
        Assert.True(Until(() => android.Cancelled.Contains(first) && android.Scheduled.Keys.Any(id => id > first)));
        var second = android.Scheduled.Keys.Max();
        Assert.True(Until(() => PlayerPrefs.GetString("DefenceThePlanet:GitProgressNotification") == second.ToString()));
        // With progress full again, UpdateNotification cancels the pending notification and no
        // gift notification remains.
        gift.CurrentProgress = int.MaxValue;
        gift.UpdateNotification();
        Assert.True(Until(() => android.Cancelled.Contains(second) && !GiftNotificationUtils.IsNotificationCreated()));
        // Progress goes back to 0 for later facts.
        gift.CurrentProgress = 0;

        var ios = Device<CreepNotificationManager>(PlatformType.IOS);
        // AllowedSettings is nonzero for this part and set back to 0 at the end.
        IOSNotificationController.AllowedSettings = 7;
        // The start request count is reset and the RegisterNotifications subscene is loaded before
        // TryRegisterNotifications; the popup is then awaited.
        SharedPlayer.NotificationRequestsCountOnStart = 0;
        var subscenes = Singleton<SubsceneManager>.Instance;
        subscenes.LoadSubscenes(new System.Collections.Generic.List<Subscene>(), ExternalSubscenes.RegisterNotifications);
        ios.TryRegisterNotifications(false);
        RegisterNotificationsPopupController popup = null;
        Assert.True(Until(() => (popup = UnityEngine.Object.FindObjectOfType<RegisterNotificationsPopupController>()) != null));
        ios.AddPermissions(NotificationPermissions.All, response => { });
        Assert.True(Until(() => IOSNotificationController.Instance.PermissionsRequested));
        // Closing the popup with true must mark permissions as requested and release every overlie
        // collider lock.
        popup.OnCloseButtonClick(true);
        Assert.True(Until(() => SharedPlayer.NotificationPermsWasRequested));
        Assert.True(Until(() => !Assets.ArgoFramework.Scripts.Core.IoC.IoCContainer.GetInstance<IOverlieController>().IsAllCollidersLocked()));
        // Resets the flag and unloads the subscene so later facts are unaffected.
        SharedPlayer.NotificationPermsWasRequested = false;
        subscenes.UnloadSubscenes();
        var allowed = false;
        // With AllowedSettings still nonzero, ValidateCretePermissions must report true.
        ios.ValidateCretePermissions(result => allowed = result);
        Assert.True(Until(() => allowed));
        IOSNotificationController.AllowedSettings = 0;
    }

    [Fact]
    public void J24_RemoteVarsAndAbVarsDownloadedCachedAndApplied()
    {
        GameBoot.Ensure();
        // Waits for the vars fetched at boot; the interstitial strategy then holds one group,
        // AppLovin then Chartboost.
        Assert.True(Until(() => ShowingAdsStragy.CurrentInterstitial.MaxAdsInSessionCount == 2));
        Assert.Equal(new[] { AdsProviderType.AppLovin, AdsProviderType.Chartboost }, AdsSelectionStrategy.Current.InterstitialAds.OriginCollection.Single());
        // The var cache in PlayerPrefs records the strategy's Last-Modified entry.
        Assert.Contains("ShowingAdsStragy-Last-Modified", PlayerPrefs.GetString("argoVars.cache"));

        // Adds option B for ShowingRateStrategy on the server; Single makes sure the platform has
        // exactly one var-server plugin to create the provider from.
        GameBoot.Server.VarOptions.Add(new GameBackend.VarOption { Id = "1", VarName = "ShowingRateStrategy", VarValueName = "B", VarValue = "{\"s\":998,\"b\":50,\"bs\":7,\"ns\":5}" });
        var provider = PlatformSettings.Instance.Configuration.Plugins.OfType<IVarServerPlugin>().Single().CreateVarServerProvider();
        var loaded = false;
        // The first callback is ignored; only the second, reporting whether loading worked, is
        // awaited along with the step of 998.
        provider.TryStart(enabled => { }, ok => loaded = ok);
        Assert.True(Until(() => loaded && ShowingRateStrategy.Current.ShowRateStep == 998));
        Assert.Equal("B", ShowingRateStrategy.Var.ValueName);
        // Removes the option so other facts see the default vars.
        GameBoot.Server.VarOptions.Clear();
    }

    [Fact]
    public void J25_LaunchPurchaseAndSessionEventsReachGameAnalytics()
    {
        GameBoot.Ensure();
        // A launch event starting with design:fl:_ is sent at boot, and the fact waits for it
        // before counting events.
        Assert.True(Until(() => GameAnalytics.Events.Any(e => e.StartsWith("design:fl:_"))));
        var events = GameAnalytics.Events.Count;
        var billing = Singleton<CreepBillingManager>.Instance;
        var sku = billing.GetProductID(ProductType.BoostersPack1);
        // A paid BoostersPack1 must yield a USD business event naming its SKU and a design event
        // starting with bb_ng.
        AndroidInAppPurchaseManager.Paid.Add(sku);
        billing.BuyItem(ProductType.BoostersPack1);
        Assert.True(Until(() => GameAnalytics.Events.Skip(events).Any(e => e.StartsWith("business:USD:") && e.Contains(sku))));
        Assert.Contains(GameAnalytics.Events.Skip(events), e => e.StartsWith("design:bb_ng:"));
        AndroidInAppPurchaseManager.Paid.Clear();
        // Pausing and resuming the engine must send the design:sms:_ session event, which is
        // checked at once without stepping frames.
        Engine.Pause(true);
        Engine.Pause(false);
        Assert.Contains(GameAnalytics.Events.Skip(events), e => e.StartsWith("design:sms:_"));
    }

    /// <summary>
    /// MainScene's "our games" panel as the scene holds it: the updater of the store's catalog, the panel (hidden
    /// above the screen) with its pool, the pause, and buttons over its colliders calling it as NGUI clicks do.
    /// </summary>
    [Fact]
    public void J26_OurGamesPacksDownloadedUnpackedLoadedAndOpened()
    {
        // The using declaration disposes the scene when the fact ends.
        using var scene = new PlayScene();
        var panel = PlayScene.Child(scene.Root, "OurGames");
        // The panel stays inactive while it is wired, so the controller's Awake runs only after
        // every field below is set.
        panel.SetActive(false);
        var games = panel.AddComponent<OurGamesController>();
        // Each button sends the named method to the panel on OnClick and carries its own
        // BoxCollider; the top and bottom colliders are also given to the controller.
        GameObject Button(string name, string method)
        {
            var button = PlayScene.Child(panel, name).AddComponent<SimpleCallbackButton>();
            button.CallbackObject = panel;
            button.CallbackMethod = method;
            button.gameObject.AddComponent<BoxCollider>();
            return button.gameObject;
        }
        var (open, top) = (Button("ShowHide", "onShowHideOurGames"), Button("Top", "onShowTopGame"));
        games.TopCollider = top.GetComponent<BoxCollider>();
        games.BottomCollider = Button("Bottom", "onShowBottomGame").GetComponent<BoxCollider>();
        games.prevButton = Button("Prev", "onOpenPrevGame");
        games.nextButton = Button("Next", "onOpenNextGame");
        games.BlockAllCollider = panel.AddComponent<BoxCollider>();
        games.GamesPool = PlayScene.Child(panel, "Pool");
        (games.PauseController, games.openMoveY, games.ShowHideSpeed, games.SwipeGamesSpeed) = (scene.Pause, -300, 1000, 2000);
        // Activating the panel starts the updater, which is awaited before any checks.
        var updater = games.AdsUpdater = PlayScene.Child(scene.Root, "OurGamesUpdater").AddComponent<CreepsAdsUpdater>();
        panel.SetActive(true);

        // Waits for the update that downloads the pack, unpacks it under persistentDataPath and
        // records it in Checksum.json.
        Assert.True(Until(() => updater.Executed));
        var folder = System.IO.Path.Combine(Application.persistentDataPath, "roll-the-wall-android");
        Assert.True(System.IO.File.Exists(System.IO.Path.Combine(folder, "games1", "rollthewall.bundle")));
        Assert.True(System.IO.File.Exists(System.IO.Path.Combine(folder, "games1", "credits", "readme.txt")));
        Assert.Contains("games1", System.IO.File.ReadAllText(System.IO.Path.Combine(folder, "Checksum.json")));
        // The pool holds exactly one banner, named after the game and showing the texture the
        // updater loaded.
        var banner = Assert.Single(games.GamesPool.GetComponentsInChildren<UITexture>(true));
        Assert.True(panel.activeSelf);
        Assert.Same(updater.Advertisements.Single().Texture, banner.mainTexture);
        Assert.Equal("RollTheWall", banner.name);

        var events = GameAnalytics.Events.Count;
        var log = GameBoot.Log.Count;
        // Opening animates the panel to openMoveY, -300, within 60 frames, with the pool and the
        // banner active.
        open.SendMessage("OnClick");
        GameBoot.Frames(60);
        Assert.True(games.GamesPool.activeSelf && banner.gameObject.activeInHierarchy);
        Assert.Equal(-300, panel.transform.localPosition.y);
        // Clicking the top game sends an analytics click event and opens the store page, which
        // shows up in the log as an OpenURL line.
        top.SendMessage("OnClick");
        Assert.Contains("design:Creeps:Advertising:OurGames:RollTheWall:Clicked", GameAnalytics.Events.Skip(events));
        Assert.Contains("Log: Application.OpenURL: market://details?id=com.example.rollthewall", GameBoot.Log.Skip(log));
        // A second click on the show/hide button hides the panel and deactivates the pool.
        open.SendMessage("OnClick");
        GameBoot.Frames(60);
        Assert.False(games.GamesPool.activeSelf);

        // Dragged down past the shown position and released there, the panel is open as the button opens it.
        foreach (var (state, y) in new[] { (SwipeTouchEventType.START, 0f), (SwipeTouchEventType.PROGRESS, -400f), (SwipeTouchEventType.END, 0f) })
        {
            // The PROGRESS offset of -400 goes past openMoveY; the panel must still settle at -300
            // with BlockAllCollider enabled.
            GlobalEventManager.Instance.Raise(new SwipeAreaEvent("ShowHideOurGamesArea", state, SwipeTouchEventDirection.DOWN, new Vector2(0, y)));
        }
        GameBoot.Frames(5);
        Assert.Equal(-300, panel.transform.localPosition.y);
        Assert.True(games.BlockAllCollider.enabled);
        top.SendMessage("OnClick");
        // Exactly two OpenURL lines have appeared since log was counted, one from each top click.
        Assert.Equal(2, GameBoot.Log.Skip(log).Count(line => line == "Log: Application.OpenURL: market://details?id=com.example.rollthewall"));
        open.SendMessage("OnClick");
        GameBoot.Frames(60);
        Assert.False(games.GamesPool.activeSelf);
        // No exception may be recorded since the log count taken before the first click.
        Assert.Empty(GameBoot.ExceptionsSince(log));
    }

    /// <summary>
    /// The caller's iCloud settings (the interface has no members).
    /// </summary>
    class CallerICloudSettings : IICloudCloudSettings
    {
    }

    [Fact]
    public void J27_CloudDataInitSetAndGetThroughICloud()
    {
        GameBoot.Ensure();
        // As the first call for this pair, this configuration, with only the ICloudCloudPlugin,
        // stays with the iOS CloudManager for the rest of the run.
        var cloud = Device<CloudManager>(PlatformType.IOS, new PlatformConfiguration("com.examplestudio.defendtheplanet", new IPlugin[] { new ICloudCloudPlugin(new CallerICloudSettings()) }));
        // iCloud is reported as available before Init, which must succeed and enable the manager.
        iCloudManager.Available = true;
        bool? inited = null, set = null;
        StringCloudData got = null, other = null;
        cloud.Init(response => inited = response.IsSuccess);
        Assert.True(Until(() => inited == true) && cloud.Enable);
        // SetData must store "777" under the key best in iCloud's values.
        cloud.SetData(new StringCloudData("best", "777"), response => set = response.IsSuccess);
        Assert.True(Until(() => set == true));
        Assert.Equal("777", iCloudManager.Values["best"]);
        // A value written to iCloud directly must read back just like one set through the manager.
        iCloudManager.Values["other"] = "1";
        cloud.GetData<StringCloudData>("best", response => got = response.Item);
        cloud.GetData<StringCloudData>("other", response => other = response.Item);
        Assert.True(Until(() => got != null && other != null));
        Assert.Equal("777", got.Value);
        Assert.Equal("1", other.Value);
        // Clears iCloud's values for later facts.
        iCloudManager.Values.Clear();
    }
}
