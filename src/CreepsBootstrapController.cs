/*
 * Starts the game's services and configuration. InitializeServices sets the frame rate, registers
 * type mappings and the base layout, runs the base initialization, and then registers the social
 * manager under its three interfaces. After that it reads many singletons and settings through
 * Instance or ToString, which creates them in a fixed order. It then loads the version and
 * var-server components and finally sets up the teaching storyline and analytics. InitializeConfig
 * registers the game config entries, and GetOverlieController returns the game's overlay prefab
 * singleton.
 */
using Assets.ArgoFramework.Scripts.Core.Analytics;
using Assets.ArgoFramework.Scripts.Core.Audio;
using Assets.ArgoFramework.Scripts.Core.Configuration;
using Assets.ArgoFramework.Scripts.Core.IoC;
using Assets.ArgoFramework.Scripts.Core.SocialPlatforms;
using Assets.ArgoFramework.Scripts.Core.SocialPlatforms.FriendsScoresManagers;
using Assets.ArgoFramework.Scripts.Core.Storyline;
using Assets.ArgoFramework.Scripts.Core.TimeUtils;
using Assets.ArgoFramework.Scripts.Core.Versification;
using Assets.Extensions.Argo.AndroidNative.AndroidCommon.Extension;
using Assets.ArgoFramework.Scripts.Core.PlatformConfigurations;
using Assets.ArgoFramework.Scripts.Core.ServerAssets.Updaters;
using Assets.ArgoFramework.Scripts.Core.Singletons;
using Assets.Scripts.CommonImpl;
using Assets.Scripts.CommonImpl.Configuration;
using Assets.Scripts.CommonImpl.ServerAssets.Updaters;
using Assets.Scripts.CommonImpl.VarServers;
using Assets.Scripts.CommonImpl.SocialPlatforms;
using Assets.Scripts.CommonImpl.Ads;
using Assets.Scripts.CommonImpl.Storyline;
using Assets.Scripts.CommonImpl.Analytics;
using Assets.Scripts.CommonImpl.PlatformConfigurations;

using UnityEngine;


public class CreepsBootstrapController : BootstrapController
{
    public CreepsUISoundContextProvider AudioContextProvider;

    protected override void InitializeServices()
    {
        Application.targetFrameRate = 60;
        
        // The type mappings are registered before base.InitializeServices, so they are in place
        // for anything resolved during it.
        RegisterTypes();
        // The base layout is 640x1136, and other code such as the loading widget reads layout
        // sizes from App.
        Singleton<App>.Instance.SetBaseLayout(new Vector2(640, 1136));

        base.InitializeServices();

        // One CreepSocialManager instance is registered under three interfaces, so all three
        // lookups share its state.
        IoCContainer.Register<ISocialManager>(Singleton<CreepSocialManager>.Instance);
        IoCContainer.Register<ISocialScoreManager>(Singleton<CreepSocialManager>.Instance);
        IoCContainer.Register<ISocialUsersManager>(Singleton<CreepSocialManager>.Instance);

        // AudioContextProvider is an inspector-assigned field and must be set, or this call
        // throws.
        AudioContextProvider.RegisterSounds();
        
        // These ToString results are discarded. Each call only touches Instance, which creates the
        // singleton at this point in the sequence.
        var analyticsManagerUsed = Singleton<AnalyticsManager>.Instance.ToString();
        var creepAdsManagerUsed = Singleton<CreepAdsManager>.Instance.ToString();

        // The friend scores manager is created for Facebook and stored on the Game singleton
        // before its near friends are loaded.
        Singleton<Assets.Scripts.Scenes.Game>.Instance.FriendScoresManager = new FriendScoresManager(SocialPlatformType.Facebook);
        Singleton<Assets.Scripts.Scenes.Game>.Instance.FriendScoresManager.LoadNearFriends(10, 10);

        var audioControllerUsed = Singleton<AudioController>.Instance.ToString();
        // The CreepsAudio instance is created from the prefab path nested in its own type.
        var creepsUsed = PrefabSingleton<CreepsAudio, CreepsAudio.CreepsAudioSingletonPrefabPath>.Instance.ToString();
        var uiAudioController = UIAudioPlayer.Instance.ToString();

        WebTime.UpdateDate(60);

        // Level, weapon, gift and booster-pack settings are loaded here through SettingsSingleton,
        // which takes the settings type and a nested path type.
        var creepSettingsUsed = SettingsSingleton<Assets.Scripts.Scenes.Levels.LevelSettings, Assets.Scripts.Scenes.Levels.LevelSettings.Path>.Instance.ToString();
        var weaponSettingsUsed = SettingsSingleton<AngleSettings, AngleSettings.PrefabPath>.Instance.ToString();
        var giftSettingsUsed = SettingsSingleton<Assets.Scripts.Scenes.Gifts.GiftSettings, Assets.Scripts.Scenes.Gifts.GiftSettings.Path>.Instance.ToString();
        var boosterPackSettingsUsed = SettingsSingleton<Assets.Scripts.Scenes.MainScene.Boosters.Packs.BoosterPackSettings, Assets.Scripts.Scenes.MainScene.Boosters.Packs.BoosterPackSettings.SettingsPath>.Instance.ToString();
        var sessionsChecker = Singleton<SessionsChecker>.Instance.ToString();
        

        // The version load is started before the var server manager and the Azure client
        // singletons are created.
        SettingsSingleton<AzureVersionLoader, AzureVersionLoader.Path>.Instance.LoadVersion();
        var varsDownloader = Singleton<CreepsVarServerManager>.Instance.ToString();
        var azureClientUsed = Singleton<Assets.Extensions.Argo.AzureService.AzureServices.AzureSerivceClient>.Instance.ToString();

        // These static strategy properties are read only so that they are evaluated now, and the
        // results are discarded.
        ShowingRateStrategy.Current.ToString();
        ShowingAdsStragy.CurrentInterstitial.ToString();
        AdsSelectionStrategy.Current.ToString();
        AndroidButtonProvider.Load();

        // Scenarios are declared before the manager is registered and initialized.
        TeachingStorylineManager.DeclareTeachingScenarios();

        IoCContainer.Register<IStorylineScenariosManager>(Singleton<TeachingStorylineManager>.Instance);
        Singleton<TeachingStorylineManager>.Instance.Initialize();
        // Analytics is told about the launch after the other services above have been created.
        AnalyticsModulesManager.OnApplaunch();
    }

    protected override void InitializeConfig()
    {
        // A new initializer is created for each call, and its Init registers the entries with
        // ConfigManager.
        var configInitializer = new CreepConfigInitializer();
        configInitializer.Init();
    }

    protected override IOverlieController GetOverlieController()
    {
        return
            PrefabSingleton<CreepsOverlieSingleton, CreepsOverlieSingleton.OverlieSingletonPrefabPath>.Instance;
    }

    /// <summary>
    /// Public and static, so the same mappings can also be registered outside the bootstrap
    /// sequence.
    /// </summary>
    public static void RegisterTypes()
    {
        IoCContainer.Register<IPlatformConfigurationFactory, CreepPlatformConfigurationFactory>();
        IoCContainer.Register<IAzureAssetsCatalogs, CreepsAzureAssetsCatalogs>();
        IoCContainer.Register<UISounds, CreepsUISounds>();
    }
}
