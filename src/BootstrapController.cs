/*
 * Unity component that sets up shared services the first time any instance wakes: logging, app
 * versions, a resolution provider, executable plugins, config, the overlie controller and scene
 * singletons, in that order. Subclasses adjust this through the virtual hooks.
 */
using System;
using System.Collections.Generic;
using Assets.ArgoFramework.Scripts.Core.AppResolutionProviders;
using Assets.ArgoFramework.Scripts.Core.Clouds;
using Assets.ArgoFramework.Scripts.Core.Configuration;
using Assets.ArgoFramework.Scripts.Core.IoC;
using Assets.ArgoFramework.Scripts.Core.PlatformConfigurations;
using Assets.ArgoFramework.Scripts.Core.Plugins;
using Assets.ArgoFramework.Scripts.Core.Singletons;
using ArgoFramework;
using UnityEngine;


public class BootstrapController : MonoBehaviour, ILogContext
{
	/// <summary>
	/// Static, so it is shared by every subclass and persists across scenes; set only after
	/// InitializeServices returns, so a throw leaves it false and the next Awake retries.
	/// </summary>
	protected static bool wasStarted;
	public LogType LogLevel;

	protected virtual void Awake()
	{
		if (!wasStarted)
		{
			InitializeServices();
			wasStarted = true;
		}		
	}

	protected virtual void Start()
	{
	}

	protected virtual void OnApplicationQuit()
	{
	}

	protected virtual void InitializeServices()
	{
        // Logging is configured first so the Log calls further down pass through the registered
        // logger and context filters.
        DebugController.RegisterLogger(LogLevel, new UnityDebugLogger());
	    DebugController.SetAllowedLogContexts(GetAllowedLogContexts());
        DebugController.SetAllowedWarningContexts(GetAllowedWarningContexts());
        DebugController.SetAllowedErrorContexts(GetAllowedErrorContexts());

        var appVersionManager = new AppVersionManager();
        IoCContainer.Register<IAppVersionManager>(appVersionManager);
        // Registered before the hook runs, so overrides fill an instance already reachable through
        // IoCContainer.
        RegisterAppVersions(appVersionManager);

	    // An earlier registration wins; the landscape default fills the slot only when empty.
	    if (!IoCContainer.Contains<IAppResolutionProvider>())
	    {
            IoCContainer.Register<IAppResolutionProvider, DefaultLandscapeAppResolutionProvider>();
	    }
	    var plugins = PlatformSettings.Instance.Configuration.Plugins;
	    foreach (IPlugin plugin in plugins)
	    {
            var executablePlugin = plugin as IExecutablePlugin;
            if (executablePlugin != null)
            {
                executablePlugin.Start(); 
            }
	    }
        DebugController.Log<BootstrapController>("Initialize Config");
        InitializeConfig();
        IoCContainer.Register(GetOverlieController());
        DebugController.Log<BootstrapController>("SubsceneManager");
        // These calls only evaluate each singleton's Instance; the ToString and DoNothing results
        // are discarded.
        Singleton<global::SubsceneManager>.Instance.ToString();
	    DebugController.Log<BootstrapController>("SceneManager");
	    Singleton<global::SceneManager>.Instance.RegisterSubstrateScenes(GetSubstrateScenes());
        DebugController.Log<BootstrapController>("ScreenshotMaker");
        Singleton<global::ScreenshotMaker>.Instance.ToString();
        Singleton<AtlasManager>.Instance.DoNothing();
	}

    protected virtual void RegisterAppVersions(AppVersionManager appVersionManager)
    {
    }

    protected virtual IOverlieController GetOverlieController()
    {
        return PrefabSingleton<CreepsOverlieSingleton, CreepsOverlieSingleton.OverlieSingletonPrefabPath>.Instance;
    }

    protected virtual string[] GetSubstrateScenes()
    {
        return new string[] {};
    }

    protected virtual void InitializeConfig()
    {
        var initializer = new ConfigInitializer();
        initializer.Init();
    }

    protected virtual List<Type> GetAllowedErrorContexts()
    {
        // Error and warning filters default to the log list; each call builds a fresh list holding
        // ILogContext, which this class implements.
        return GetAllowedLogContexts();
    }

    protected virtual List<Type> GetAllowedWarningContexts()
    {
        return GetAllowedLogContexts();
    }

    protected virtual List<Type> GetAllowedLogContexts()
    {
        var allowed = new List<Type>();
        allowed.Add(typeof(ILogContext));
        return allowed;
    }
}
