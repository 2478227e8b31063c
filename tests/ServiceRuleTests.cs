// Rules the service jobs rest on: RequestManager's validator and ordering, ad selection and caps, score sync in
// both directions, the var cache and versions, the funnel events.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Assets.ArgoFramework.Scripts.Core.Ads;
using Assets.ArgoFramework.Scripts.Core.Configuration;
using Assets.ArgoFramework.Scripts.Core.PlatformConfigurations;
using Assets.ArgoFramework.Scripts.Core.Singletons;
using Assets.ArgoFramework.Scripts.Core.SocialPlatforms;
using Assets.ArgoFramework.Scripts.Core.SyncCodes.Requests;
using Assets.ArgoFramework.Scripts.Core.VarServers;
using Assets.Extensions.Argo.ArgoVarServer;
using Assets.Scripts.CommonImpl.Ads;
using Assets.Scripts.CommonImpl.Analytics.AnalyticsModules;
using Assets.Scripts.CommonImpl.SocialPlatforms;
using Assets.Scripts.Scenes;
using Facebook.Unity;
using GameAnalyticsSDK;
using UnityEngine;
using UnityEngine.Internal;
using Xunit;
using static ServiceTests;

public class ServiceRuleTests
{
    /// <summary>
    /// Id is copied into each Answer so the test can tell which context an answer came from. Valid
    /// is what the manager's validator returns, so false makes that context fail validation.
    /// </summary>
    class Context : IRequestContext
    {
        public int Id;
        public bool Valid = true;
    }

    class Provider : IRequestProvider
    {
    }

    /// <summary>
    /// A request that ends only when the test calls Finish, which passes the result to Complete.
    /// Dispose just records that it ran, so the test can check that the manager disposed each job.
    /// </summary>
    class Job : Request
    {
        public readonly Context Context;
        public bool Disposed;
        public Job(Context context) { Context = context; }
        public void Finish(bool success) { Complete(success); }
        public override void Dispose() { Disposed = true; }
    }

    /// <summary>
    /// Built once per job by Manager.answer: IsSuccess comes from the finished job and Id from its
    /// context.
    /// </summary>
    class Answer : IResponse
    {
        public bool IsSuccess { get; set; }
        public int Id;
    }

    /// <summary>
    /// A request manager over jobs the test finishes; the provider carries the context it was got for.
    /// </summary>
    class Manager : RequestManager<Context, Provider, Manager>
    {
        /// <summary>
        /// Every job made, in order of creation; the test indexes it to finish particular jobs.
        /// </summary>
        public readonly List<Job> Jobs = new List<Job>();
        /// <summary>
        /// Set by GetProvider and read by make and valid. These delegates therefore give the right
        /// context only when GetProvider has just been called for the same context.
        /// </summary>
        Context current;
        protected override void Init(GameObject root) { }
        protected override Provider GetProvider(Context context) { current = context; return new Provider(); }
        Job make(Provider provider) { var job = new Job(current); Jobs.Add(job); return job; }
        bool valid(Provider provider) { return current.Valid; }
        /// <summary>
        /// Success is read through IsRequestSuccess on the job, but Id is read from the context,
        /// not the job.
        /// </summary>
        static Answer answer(Job job, Context context) { return new Answer { IsSuccess = IsRequestSuccess(job), Id = context.Id }; }

        public IEnumerator One(Context context, Action<Answer> callback) { return DoOne<Job, Answer>(context, callback, make, answer, valid); }
        public IEnumerator Parallel(Context[] contexts, Action<Answer[]> callback) { return DoParallel<Job, Answer>(contexts, callback, make, answer, valid); }
        /// <summary>
        /// Series passes no validator, so Valid is never checked on this path.
        /// </summary>
        public IEnumerator Series(Context[] contexts, Action<Answer[]> callback) { return DoInSeries<Job, Answer>(contexts, callback, make, answer); }
    }

    [Fact]
    public void RequestManager_FailedValidatorEndsWithoutCallbackAndAnswersKeepContextOrder()
    {
        GameBoot.Ensure();
        var manager = new GameObject("RequestManager").AddComponent<Manager>();
        var called = false;
        // No job exists right after StartCoroutine, because a coroutine runs up to its first yield
        // at once; the invalid context is therefore refused before any job is made.
        manager.StartCoroutine(manager.One(new Context { Valid = false }, answer => called = true));
        Assert.Empty(manager.Jobs);
        // Only the first, valid context gets a job, Jobs[0]. Finishing it still gives no callback,
        // so one failed validation drops the answer for the whole group.
        manager.StartCoroutine(manager.Parallel(new[] { new Context(), new Context { Valid = false } }, answers => called = true));
        manager.Jobs[0].Finish(true);
        GameBoot.Frames(3);
        Assert.False(called);
        // Cleared so the indexes below start at 0 for the next calls.
        manager.Jobs.Clear();

        Answer[] parallel = null;
        manager.StartCoroutine(manager.Parallel(new[] { new Context { Id = 1 }, new Context { Id = 2 } }, answers => parallel = answers));
        // Finishing only the second job leaves the callback unsent, so a parallel answer waits for
        // every job.
        manager.Jobs[1].Finish(true);
        GameBoot.Frames(2);
        Assert.Null(parallel);
        manager.Jobs[0].Finish(false);
        GameBoot.Frames(2);
        // Answers follow the order of the contexts (1, 2), not the order the jobs finished
        // (second, then first). The first job's false result shows up as IsSuccess false.
        Assert.Equal(new[] { 1, 2 }, parallel.Select(answer => answer.Id));
        Assert.Equal(new[] { false, true }, parallel.Select(answer => answer.IsSuccess));
        Assert.All(manager.Jobs, job => Assert.True(job.Disposed));

        manager.Jobs.Clear();
        Answer[] series = null;
        manager.StartCoroutine(manager.Series(new[] { new Context { Id = 1 }, new Context { Id = 2 } }, answers => series = answers));
        // In series, only the first context has a job until that job finishes.
        GameBoot.Frames(2);
        Assert.Single(manager.Jobs);
        manager.Jobs[0].Finish(true);
        GameBoot.Frames(2);
        // The first job is disposed once it ends. Jobs[1] exists only after that, and it is
        // finished next.
        Assert.True(manager.Jobs[0].Disposed);
        manager.Jobs[1].Finish(true);
        GameBoot.Frames(2);
        Assert.Equal(new[] { 1, 2 }, series.Select(answer => answer.Id));
        UnityEngine.Object.Destroy(manager.gameObject);
    }

    [Fact]
    public void Ads_FirstLoadedNetworkOfTheGroupShownAfterTheAdFreeSessionsWithinSessionAndDayCaps()
    {
        GameBoot.Ensure();
        // Waits until the interstitial strategy has loaded with a cap of 2 ads per session.
        Assert.True(Until(() => ShowingAdsStragy.CurrentInterstitial.MaxAdsInSessionCount == 2));
        var ads = Singleton<CreepAdsManager>.Instance;
        // An interstitial counts as loaded when the first processing state reported for its
        // network is Loaded.
        Func<AdsProviderType, bool> loaded = type => ads.GetInterstitialAdsProcessingTypes(type)[0] == AdsProcessingType.Loaded;
        AppLovin.HasInterstitial = true;
        Assert.True(Until(() => loaded(AdsProviderType.AppLovin), 20));
        // A fresh session counter and a zero day count. The two shows right after it leave the day
        // count at 0, so these first shows are not counted.
        ShowAdsHelper.RefreshSessionsCounter();
        ShowAdsHelper.AdsInDayShowed = 0;
        ShowAdsHelper.TryShowAds(ShowingAdsPosition.BeforeShowMenu);
        ShowAdsHelper.TryShowAds(ShowingAdsPosition.AfterShowMenu);
        Assert.Equal(0, ShowAdsHelper.AdsInDayShowed);
        // The next two shows each count one, taking the day count to 1 and then 2.
        for (var shown = 1; shown <= 2; shown++)
        {
            Assert.True(Until(() => loaded(AdsProviderType.AppLovin), 20));
            ShowAdsHelper.TryShowAds(ShowingAdsPosition.AfterShowMenu);
            Assert.Equal(shown, ShowAdsHelper.AdsInDayShowed);
        }
        // A third show with an ad loaded adds nothing, because the session cap of 2 has been
        // reached.
        Assert.True(Until(() => loaded(AdsProviderType.AppLovin), 20));
        ShowAdsHelper.TryShowAds(ShowingAdsPosition.AfterShowMenu);
        Assert.Equal(2, ShowAdsHelper.AdsInDayShowed);
        ShowAdsHelper.RefreshSessionsCounter();
        // In a new session, a day count of 5 still blocks both shows.
        ShowAdsHelper.AdsInDayShowed = 5;
        ShowAdsHelper.TryShowAds(ShowingAdsPosition.AfterShowMenu);
        ShowAdsHelper.TryShowAds(ShowingAdsPosition.AfterShowMenu);
        Assert.Equal(5, ShowAdsHelper.AdsInDayShowed);
        ShowAdsHelper.AdsInDayShowed = 0;

        // AppLovin stops offering ads and Chartboost starts. After a show attempt, only Chartboost
        // ends up loaded, and the selection strategy picks it.
        AppLovin.HasInterstitial = false;
        ChartboostSDK.Chartboost.HasInterstitials = true;
        ShowAdsHelper.TryShowAds(ShowingAdsPosition.AfterShowMenu);
        Assert.True(Until(() => !loaded(AdsProviderType.AppLovin) && loaded(AdsProviderType.Chartboost), 30));
        Assert.Equal(AdsProviderType.Chartboost, AdsSelectionStrategy.Current.SelectIntestitial());
        ChartboostSDK.Chartboost.HasInterstitials = false;
        // The loaded ad is used up and every show has ended, so none is left for the later tests.
        ads.ShowCreepsInterstitialWithWaiting(AdsProviderType.Chartboost);
        Assert.True(Until(() => !loaded(AdsProviderType.Chartboost) && !Assets.ArgoFramework.Scripts.Core.IoC.IoCContainer.GetInstance<IOverlieController>().IsAllCollidersLocked()));
    }

    [Fact]
    public void ScoreSync_LowerLocalBestLeavesTheHigherServerScore()
    {
        GameBoot.Ensure();
        var social = Singleton<CreepSocialManager>.Instance;
        // The stub server maps this token to user fb30 and stores a score of 1000 for that user.
        GameBoot.Server.Tokens["token-fb30"] = "fb30";
        GameBoot.Server.Scores["fb30"] = (1000, DateTime.UtcNow);
        FB.SetAccount("fb30", "Ann");
        var updated = false;
        Action onUpdated = () => updated = true;
        // OnScoresUpdated is how the test knows that a sync has finished; the handler is removed
        // again below.
        social.OnScoresUpdated += onUpdated;
        social.Authorize(false, false, SocialPlatformType.Facebook);
        Assert.True(Until(() => updated));
        // A local best of 777 for the first level, lower than the server's 1000.
        Singleton<Game>.Instance.Player.LevelResults[0].TryUpdateMaxCoins(777, true);
        updated = false;
        // After this sync, the server keeps 1000 while the local overall maximum stays 777, so a
        // lower local best does not overwrite the server score.
        social.UpdateSocialIfNeed();
        Assert.True(Until(() => updated));
        social.OnScoresUpdated -= onUpdated;
        Assert.Equal(1000, GameBoot.Server.Scores["fb30"].Score);
        Assert.Equal(777, Singleton<Game>.Instance.Player.LevelResults.OverallMaxCoins);
        // The higher server score comes back as the player's best through the friends' scores.
        var friends = Singleton<Game>.Instance.FriendScoresManager;
        // The cached overall scores are cleared first, so the friends' load below must ask the
        // server before the best result can become 1000.
        social.ClearScoreCache(SocialPlatformType.Facebook, LeaderboardType.ScoreOverall);
        friends.LoadNearFriends(10, 10);
        Assert.True(Until(() => Singleton<Game>.Instance.GetSelfBestResult() == 1000));
        // Signs out and clears the fake account so that later tests start without a signed-in
        // user.
        social.Deauthorize(SocialPlatformType.Facebook);
        Assert.True(Until(() => social.FirstAuthorizedUser() == null));
        FB.SetAccount(null, null);
    }

    [Fact]
    public void Vars_CachedValueFirstThenOnlyANewerFileIsDownloaded()
    {
        GameBoot.Ensure();
        // The file the stub server returns for RuleVar; its write time acts as the file's
        // server-side modification time.
        var file = Path.Combine(AppContext.BaseDirectory, "Data", "Server", "defendtheplanet-android-1-0-0", "RuleVar");
        var plugin = PlatformSettings.Instance.Configuration.Plugins.OfType<IVarServerPlugin>().Single();
        bool? loaded = null;
        // Writes the server file with the given text and time, defines RuleVar again, and returns
        // the value at definition and the value after loading, as "before>after". The callback's
        // flag says whether a new file was downloaded.
        Func<string, DateTime, string> define = (text, modified) =>
        {
            File.WriteAllText(file, text);
            File.SetLastWriteTimeUtc(file, modified);
            loaded = null;
            var serverVar = plugin.CreateVarServerProvider().Define("RuleVar", "default", true, ok => loaded = ok);
            var first = serverVar.Value;
            Assert.True(Until(() => loaded != null));
            return first + ">" + serverVar.Value;
        };
        var day = DateTime.UtcNow.Date;
        // No cached value yet: the default is given first, and v1 after the download.
        Assert.Equal("default>v1", define("v1", day.AddHours(-2)));
        // The same modification time as before: the cached v1 is given at once, nothing is
        // downloaded (loaded is false), and v2 is never seen.
        Assert.Equal("v1>v1", define("v2", day.AddHours(-2)));
        Assert.False(loaded);
        // A later time makes the file newer, so v3 replaces the cached v1.
        Assert.Equal("v1>v3", define("v3", day.AddHours(-1)));
        File.Delete(file);

        // In this text, the empty first line and "bad line" add nothing, and "0" turns the server
        // off. "#Speed|us| de" gives the values trimmed and upper-cased. The later "#Speed|FR"
        // does not replace them, and "#|x" has no name and adds nothing.
        var config = VarServerConfig.Parse("\n0\n#Speed|us| de\nbad line\n#Speed|FR\n#|x");
        Assert.False(config.ServerEnable);
        Assert.Equal(new[] { "US", "DE" }, config.TestVars["Speed"]);
        Assert.Single(config.TestVars);
    }

    [Fact]
    public void Funnels_SessionCloseSendsItsMiniSessionsOnceAndMissionStartsOnlyTheListedNumbers()
    {
        GameBoot.Ensure();
        Assert.True(Until(() => AnalyticsModule<UserActivityAnalyticsModule, UserActivityAnalyticsGameEvent>.Instance.VarsLoaded));
        var activity = AnalyticsModule<UserActivityAnalyticsModule, UserActivityAnalyticsGameEvent>.Instance;
        // One pause and resume first, so the mini sessions counted below belong to a session that
        // starts after this point.
        Engine.Pause(true);
        Engine.Pause(false);
        var events = GameAnalytics.Events.Count;
        activity.ProcessEvent(UserActivityAnalyticsGameEvent.MiniSessionStart);
        activity.ProcessEvent(UserActivityAnalyticsGameEvent.MiniSessionStart);
        Engine.Pause(true);
        Engine.Pause(false);
        Engine.Pause(true);
        Engine.Pause(false);
        // Each pause sends the number of mini sessions since the previous one, once: 2 for the two
        // starts, then 0 for the session with none.
        Assert.Equal(new[] { "design:sms:_:2", "design:sms:_:0" }, GameAnalytics.Events.Skip(events).Where(e => e.StartsWith("design:sms:")));

        var engagement = AnalyticsModule<EngagementFunnelAnalyticsModule, EngagementFunnelAnalyticsEvent>.Instance;
        // The number of mini sessions already counted before this test, from the stored funnel
        // config.
        var index = ConfigManager.LoadConfig<EngagementFunnelAnalyticsConfig>(EngagementFunnelAnalyticsModule.EngagementFunnelAnalyticsConfig).MiniSessionIndex;
        events = GameAnalytics.Events.Count;
        for (var i = 0; i < 25; i++) engagement.ProcessEvent(EngagementFunnelAnalyticsEvent.OnStartMiniSession);
        // Only the milestone numbers in (index, index + 25] send an event. With index 0 that is m1
        // to m5, m10 and m20; with index 3 it is m4, m5, m10 and m20.
        var expected = new long[] { 1, 2, 3, 4, 5, 10, 20 }.Where(n => n > index && n <= index + 25).Select(n => "m" + n + ":_");
        // The compared part of each event is its second and third colon-separated fields, such as
        // "m4:_".
        Assert.Equal(expected, GameAnalytics.Events.Skip(events).Select(e => string.Join(":", e.Split(':').Skip(1).Take(2))));
    }
}
