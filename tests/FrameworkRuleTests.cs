/*
 * Checks framework rules with xUnit facts: how DebugController filters by level and by context,
 * how IoCContainer resolves services, and how a scene-held prefab singleton is found again after
 * its first instance is destroyed. It also covers how a SyncScenario steps, pauses and reports its
 * end, how global events reach typed listeners, and how ConfigManager round-trips its formats.
 * Most facts first call GameBoot.Ensure and then advance game time with GameBoot.Frames.
 * GameBoot.Log keeps growing across facts, so a fact notes its count first and reads only the
 * lines after it. State a fact changes, such as the allowed log contexts or saved configs, is
 * reset or removed before it ends.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using ArgoFramework;
using Assets.ArgoFramework.Scripts.Core.AppResolutionProviders;
using Assets.ArgoFramework.Scripts.Core.Audio;
using Assets.ArgoFramework.Scripts.Core.Configuration;
using Assets.ArgoFramework.Scripts.Core.Events.Impl.GlobalEvents;
using Assets.ArgoFramework.Scripts.Core.IoC;
using Assets.ArgoFramework.Scripts.Core.Singletons;
using Assets.ArgoFramework.Scripts.Core.SubsceneManager.Events;
using Assets.ArgoFramework.Scripts.Core.SyncCodes.SyncScenario;
using Assets.ArgoFramework.Scripts.Core.SyncCodes.SyncScenario.Implementations;
using Assets.ArgoFramework.Scripts.Core.Tween;
using Assets.ArgoFramework.Scripts.Core.Tween.TweenObjects;
using UnityEngine;
using Xunit;

public class FrameworkRuleTests
{
    [Fact]
    public void DebugControllerPassesAKindFromTheMinimumLevelAndOnlyFromItsAllowedContexts()
    {
        GameBoot.Ensure();
        // Lines from earlier facts stay in GameBoot.Log, so this count marks where this fact's own
        // lines begin for the Skip in the assertion.
        var log = GameBoot.Log.Count;
        try
        {
            // With Warning as the minimum level, the plain Log call below is dropped while the
            // warning and the error pass, which gives the first two expected lines.
            DebugController.RegisterLogger(LogType.Warning, new UnityDebugLogger());
            DebugController.Log("rule: log below the level");
            DebugController.LogWarning("rule: warning");
            DebugController.LogError("rule: error");
            // Lowering the level back to Log lets ordinary logs through, so the allowed contexts
            // alone decide the next three Log calls.
            DebugController.RegisterLogger(LogType.Log, new UnityDebugLogger());
            // AtlasManager is the only allowed log context, so of the three Log calls only the
            // AtlasManager one is expected; the call with no context is dropped as well.
            DebugController.SetAllowedLogContexts(new List<Type> { typeof(AtlasManager) });
            // ILogContext is the only allowed error context, yet the expected output still holds
            // the error logged for CreepsOverlieSingleton.
            DebugController.SetAllowedErrorContexts(new List<Type> { typeof(ILogContext) });
            DebugController.Log<AtlasManager>("rule: allowed context");
            DebugController.Log<CreepsOverlieSingleton>("rule: other context");
            DebugController.Log("rule: no context");
            DebugController.LogError<CreepsOverlieSingleton>("rule: error of any context");
        }
        finally
        {
            // Both lists are reset in finally so that later facts are not limited to AtlasManager,
            // even when a call above throws.
            DebugController.SetAllowedLogContexts(new List<Type> { typeof(ILogContext) });
            DebugController.SetAllowedErrorContexts(new List<Type> { typeof(ILogContext) });
        }
        // Only lines holding "rule: " are compared, so other output logged in the same span cannot
        // break the order check.
        Assert.Equal(new[] { "Warning: rule: warning", "Error: rule: error", "Log: rule: allowed context", "Error: rule: error of any context" },
            GameBoot.Log.Skip(log).Where(line => line.Contains("rule: ")));
    }

    [Fact]
    public void IoCGivesTheRegisteredInstanceAndNullForAnUnregisteredService()
    {
        GameBoot.Ensure();
        // The container returns what boot registered: a CreepsUISounds for UISounds, and the
        // generic and Type overloads give back the very same object.
        Assert.IsType<CreepsUISounds>(IoCContainer.GetInstance<UISounds>());
        Assert.Same(IoCContainer.GetInstance<UISounds>(), IoCContainer.GetInstance(typeof(UISounds)));
        Assert.IsType<DefaultLandscapeAppResolutionProvider>(IoCContainer.GetInstance<IAppResolutionProvider>());
        // IDisposable is never registered, so Contains is false and GetInstance yields null
        // instead of throwing.
        Assert.False(IoCContainer.Contains<IDisposable>());
        Assert.Null(IoCContainer.GetInstance<IDisposable>());
    }

    /// <summary>
    /// A prefab singleton that a scene holds, which the framework finds before it loads the prefab.
    /// </summary>
    public class SceneHeldSingleton : PrefabSingleton<SceneHeldSingleton, SceneHeldSingleton.Path>
    {
        public class Path : IPrefabPath
        {
            /// <summary>
            /// No prefab path is given; the fact below only uses instances added to GameObjects
            /// directly.
            /// </summary>
            public string GetPrefabPath() { return null; }
        }

        protected override void Init(GameObject root)
        {
        }
    }

    [Fact]
    public void APrefabSingletonThatASceneHeldIsFoundInTheNextSceneAfterTheFirstGoes()
    {
        GameBoot.Ensure();
        // Adding the component creates a scene-held instance, and Instance must return this object
        // rather than load a prefab.
        var first = new GameObject("FirstScene").AddComponent<SceneHeldSingleton>();
        Assert.Same(first, SceneHeldSingleton.Instance);
        UnityEngine.Object.Destroy(first.gameObject);
        // Unity's Destroy takes effect only at the end of a frame, so one frame is stepped before
        // the second instance is made; Instance must then drop the destroyed one and return the
        // new one.
        GameBoot.Frames(1);
        var next = new GameObject("NextScene").AddComponent<SceneHeldSingleton>();
        Assert.Same(next, SceneHeldSingleton.Instance);
        // Destroyed so that no leftover instance answers Instance in a later fact.
        UnityEngine.Object.Destroy(next.gameObject);
    }

    [Fact]
    public void SyncScenarioRunsItsItemsInTurnPausesResumesAndReportsItsEnd()
    {
        GameBoot.Ensure();
        GameBoot.Frames(60); // ArgoTime's frame-time average settles on this step
        var target = new GameObject("TweenTarget");
        var widget = target.AddComponent<UIWidget>();
        // Alpha starts at 0, so the AlphaTween's progress toward 1 can be read straight off the
        // widget.
        widget.alpha = 0;
        var order = new List<string>();
        // The items run in turn: an action, a composite of the alpha and move tweens, a 0.5 s
        // wait, then another action. The end callback records whether the stop was forced.
        var scenario = new SyncScenario(new ISyncScenarioItem[]
        {
            new ActionScenarioItem(() => order.Add("first")),
            new CompositeItem(new AlphaTween(widget, 1, 0.5f), new MoveTween(target.transform, Vector3.right, 1f, EaseType.Linear, TweenSpace.Local, TweenEndValueType.Shift)),
            new TimeWaiterScenarioItem(0.5f),
            new ActionScenarioItem(() => order.Add("last")),
        }, (s, force) => order.Add("stopped " + force));
        // The position is set after the scenario is built but before Play. With
        // TweenEndValueType.Shift the move adds Vector3.right to it, so the end position checked
        // is right plus up.
        target.transform.localPosition = Vector3.up;

        // Play runs the first action during the call itself, before any frame is stepped.
        scenario.Play();
        Assert.Equal(new[] { "first" }, order);
        GameBoot.Frames(15);
        Assert.InRange(widget.alpha, 0.3f, 0.7f);
        // Thirty frames while paused must leave alpha unchanged, so the tween's time stops
        // together with the scenario.
        scenario.Pause();
        var paused = widget.alpha;
        GameBoot.Frames(30);
        Assert.Equal(paused, widget.alpha);
        // Resuming carries on from the paused alpha. After 20 more frames the alpha tween is done
        // but the scenario is not yet complete.
        scenario.Play();
        GameBoot.Frames(20);
        Assert.Equal(1f, widget.alpha);
        Assert.False(scenario.IsComplete());
        GameBoot.Frames(60);
        Assert.Equal(Vector3.right + Vector3.up, target.transform.localPosition);
        // The last action ran, and the callback got force False because the scenario ran out on
        // its own.
        Assert.Equal(new[] { "first", "last", "stopped False" }, order);
        Assert.True(scenario.IsComplete());

        // Playing a finished scenario starts again from its first item; Stop right after reports
        // force True, and the later items never run.
        scenario.Play();
        scenario.Stop();
        GameBoot.Frames(2);
        Assert.Equal(new[] { "first", "last", "stopped False", "first", "stopped True" }, order);
        UnityEngine.Object.Destroy(target);
    }

    [Fact]
    public void GlobalEventsReachListenersOfTheirTypeOnceAndNotAfterStopping()
    {
        var got = new List<string>();
        // Declared before the subscene listener so that its handler can stop this listener through
        // the closure.
        GlobalGameEventListener<GlobalGameEvent> any = null;
        var subscene = new GlobalGameEventListener<SubsceneLifeCycleEvent>(e =>
        {
            got.Add("subscene " + e.EventType);
            // Stops another listener from inside a handler, while the event is being dispatched.
            any.StopListening();
        });
        any = new GlobalGameEventListener<GlobalGameEvent>(e => got.Add("any"));
        subscene.StartListening();
        any.StartListening();
        // A second StartListening must not register twice, since the first raise yields a single
        // "any".
        any.StartListening();

        // A SceneLifeCycleEvent reaches only the GlobalGameEvent listener. On the next raise the
        // subscene handler stops "any", and the expected list has no second "any", so that event
        // never reaches it; the third raise then reaches nobody.
        GlobalEventManager.Instance.Raise(new SceneLifeCycleEvent(SceneLifeCycleEventType.ON_AFTER_SCENE_DELETE));
        GlobalEventManager.Instance.Raise(new SubsceneLifeCycleEvent(new[] { "A" }, SubsceneLifeCycleEventType.ON_AFTER_SUBSCENE_SHOW));
        GlobalEventManager.Instance.Raise(new SceneLifeCycleEvent(SceneLifeCycleEventType.ON_AFTER_SCENE_DELETE));
        subscene.StopListening();
        // Raised after StopListening, this FADE event must not be recorded.
        GlobalEventManager.Instance.Raise(new SubsceneLifeCycleEvent(new[] { "A" }, SubsceneLifeCycleEventType.ON_AFTER_SUBSCENE_FADE));

        Assert.Equal(new[] { "any", "subscene ON_AFTER_SUBSCENE_SHOW" }, got);
    }

    [Fact]
    public void ConfigStoragesRoundTripUserConfigsAndNeverWriteSystemOnes()
    {
        GameBoot.Ensure();
        // An unknown config type loads as null rather than throwing.
        Assert.Null(ConfigManager.LoadConfig("NoSuchConfig"));
        // The atlases config is read from the game's own data; its Icons entry holds exactly one
        // reference path.
        var atlases = ConfigManager.LoadConfig<XmlSerializableDictionary<string, AtlasManager.ArgoAtlasInfo>>(AtlasManager.ArgoAtlasesConfigType);
        Assert.Equal("Atlases/Icons/Icons_REF", atlases["Icons"].PathsRef.Single());
        // Saving this system config must write no file under persistentDataPath, which the
        // File.Exists check holds.
        ConfigManager.SaveConfig(AtlasManager.ArgoAtlasesConfigType, atlases);
        Assert.False(File.Exists(Path.Combine(Application.persistentDataPath, "Configs/ArgoAtlases.xml")));

        var names = new List<string> { "a", "b" };
        // Both XML formats take the same round trip: absent at first, equal to the saved list
        // after saving, then removed.
        foreach (var format in new[] { ConfigInitializer.XmlFormat, ConfigInitializer.XmlPlayerPrefs })
        {
            var info = new ConfigInfo { Format = format, Path = "RuleTests/" + format + ".cfg", ObjectType = typeof(List<string>) };
            Assert.Null(ConfigManager.Load(info));
            ConfigManager.Save(info, names);
            Assert.Equal(names, (List<string>)ConfigManager.Load(info));
            ConfigManager.Remove(info);
            // A PlayerPrefs key named by the same path is also deleted, so neither format leaves a
            // value behind for the null check of a later run.
            PlayerPrefs.DeleteKey(info.Path);
        }
        // The JSON config has no ObjectType; the int 3 saved here comes back as the long 3L inside
        // a Dictionary<string, object>.
        var json = new ConfigInfo { Format = ConfigInitializer.JSONFormat, Path = "RuleTests/config.json" };
        ConfigManager.Save(json, new Dictionary<string, object> { { "level", 3 } });
        Assert.Equal(3L, ((Dictionary<string, object>)ConfigManager.Load(json))["level"]);
        ConfigManager.Remove(json);
        // After Remove, Load returns null again.
        Assert.Null(ConfigManager.Load(json));
    }
}
