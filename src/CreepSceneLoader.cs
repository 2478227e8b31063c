/*
 * Switches between named scenes through one lazily created instance. Initialize must run first: it
 * indexes the scenes by name, hides and fades out every scene except the start scene, and points
 * the tracker at the start scene's camera. Open then runs a coroutine that blocks the UI and lets
 * the old scene prepare to hide. It activates and fades in the new scene while moving the tracker
 * and rescaling the creep, and calls each hook of both scenes in a fixed order before unblocking.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Assets.ArgoFramework.Scripts.Core;
using Assets.ArgoFramework.Scripts.Core.Singletons;
using Assets.ArgoFramework.Scripts.Core.SyncCodes;
using Assets.ArgoFramework.Scripts.Core.SyncCodes.SyncScenario;
using Assets.ArgoFramework.Scripts.Core.SyncCodes.SyncScenario.Implementations;
using Assets.ArgoFramework.Scripts.Core.Tween;
using Assets.ArgoFramework.Scripts.Core.Tween.TweenObjects;
using Assets.Scripts.Scenes;
using Assets.Scripts.Scenes.CreepSceneLoaders;
using Assets.Scripts.Scenes.Levels;
using Assets.Scripts.Tracking;
using UnityEngine;

public class CreepSceneLoader
{
	private const float _DURATION = 0.25f;

	private static CreepSceneLoader instance;
	private Dictionary<CreepSceneName, ICreepScene> _creepScenes = new Dictionary<CreepSceneName, ICreepScene>();
	private ICreepScene _current;
	private ICreepScene _previos;

	public static CreepSceneLoader Instance
	{
		get { return instance ?? (instance = new CreepSceneLoader()); }
	}

	public void Initialize(CreepSceneName startSceneName, Tracker tracker, params ICreepScene[] scenes)
	{
		// With no scenes nothing is set up, and _current stays null.
		if (scenes.Length == 0)
		{
			return;
		}

		// ToDictionary throws if two scenes share a Name, and the next indexer throws if
		// startSceneName is not among them.
		_creepScenes = scenes.ToDictionary(s => s.Name);
		_current = _creepScenes[startSceneName];

		foreach (var scene in _creepScenes)
		{
			scene.Value.CameraDirection.InitValues();
			if (scene.Key != startSceneName)
			{
				setActive(scene.Value, false);
				AlphaTween.Play(scene.Value.GetContent(), 0);
			}
		}

		LevelsController.Instance.Tracker = tracker;

		LevelsController.Instance.Tracker.Value = _current.CameraDirection.GetTrackertPoint();
	}

	public void OnAfterShow()
	{
		_current.AfterFirstShow();
	}

	public Coroutine Open(CreepSceneName sceneName, float waitTime = 0, bool rotatePlanet = true, object nextContext = null, object prevContext = null)
	{
		return Singleton<SyncCode>.Instance.StartCoroutine(change(sceneName, waitTime, rotatePlanet, nextContext, prevContext));
	}

	private IEnumerator change(CreepSceneName sceneName, float waitTime, bool rotatePlanet, object nextContext, object prevContext)
	{
		InteractiveUIManager.Instance.BlockUI();

		// _current is switched before any hook runs, so CurrentScene already reports the target
		// while the old scene hides. PrevScene is non-null only while a transition is running.
		_previos = _current;
		_current = _creepScenes[sceneName];

		yield return Singleton<SyncCode>.Instance.StartCoroutine(_previos.BeforeHide(prevContext));

		if (waitTime > 0)
		{
			yield return new WaitForSeconds(waitTime);
		}

		LevelsController.Instance.CurrentPlanet.StopRotate();

		setActive(_current, true);
		yield return Singleton<SyncCode>.Instance.StartCoroutine(_current.BeforeShow(nextContext));

		// Fades the old content to alpha 0 over 0.25 s. The planet then rolls back while the
		// tracker and the creep scale animate together over 0.2 s, and only then does the new
		// content fade to 1.
		yield return Singleton<SyncCode>.Instance.WaitOperations(new ISyncOperation[]
		{
			AlphaTween.Play(_previos.GetContent(), 0, _DURATION, EaseType.Linear, TweenEndValueType.To, null)
		});

		LevelsController.Instance.CurrentPlanet.RolbackToStartValue(0.2f);

		yield return Singleton<SyncCode>.Instance.WaitOperations(new ISyncOperation[]
		{
			new CompositeItem(new ISyncScenarioItem[]
			{
				LevelsController.Instance.Tracker.Animate(_current.CameraDirection.GetTrackertPoint(), 0.2f),
				Game.Instance.GameController.BigCreep.GetScaleScenario(0.2f, _current.PlanetScale).PlayAndReturnSelf()
			})
		});

		yield return Singleton<SyncCode>.Instance.WaitOperations(new ISyncOperation[]
		{
			AlphaTween.Play(_current.GetContent(), 1, _DURATION, EaseType.Linear, TweenEndValueType.To, null)
		});

		yield return Singleton<SyncCode>.Instance.StartCoroutine(_current.AfterShowBlocked(nextContext));
		yield return Singleton<SyncCode>.Instance.StartCoroutine(_previos.AfterHide(prevContext));
		// The old content is deactivated only after its AfterHide hook, and the planet resumes
		// rotating only when rotatePlanet is true.
		setActive(_previos, false);
		if (rotatePlanet)
		{
			LevelsController.Instance.CurrentPlanet.StartRotate();
		}

		_previos = null;

		// AfterShowUnblocked runs after the UI is unblocked, and the Coroutine returned by Open
		// ends only when that hook finishes.
		InteractiveUIManager.Instance.UnblockUI();
		yield return Singleton<SyncCode>.Instance.StartCoroutine(_current.AfterShowUnblocked(nextContext));
	}

	/// <summary>
	/// Toggles every content object of the scene rather than calling the scene's own SetActive.
	/// </summary>
	private static void setActive(ICreepScene scene, bool value)
	{
		foreach (var go in scene.GetContent())
		{
			go.SetActive(value);
		}
	}

	public ICreepScene CurrentScene
	{
		get { return _current; }
	}

	public ICreepScene PrevScene
	{
		get { return _previos; }
	}
}
