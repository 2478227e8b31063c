/*
 * Keeps a set of defence groups around a creep catcher and animates them and the catcher. Awake
 * gives every defence view this object as its step source. Unless the device is slow, it also
 * drives all those views with one long-running float tween. PrepareGame must run for each level:
 * it takes the planet's catcher, hides the bomb defences and selects the level's group through
 * SetDefenceGroupType. RotateDefence and OnHit store their animations in rotationTween and
 * hitMotion, and neither starts while its previous animation is still running. SetPause locks the
 * bomb defence and pauses or resumes the view tween.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Assets.Scripts.Base.Angles;
using UnityEngine;
using Assets.ArgoFramework.Scripts.Core.Collections;
using Assets.ArgoFramework.Scripts.Core.ConstantsContainers;
using Assets.ArgoFramework.Scripts.Core.Helpers;
using Assets.ArgoFramework.Scripts.Core.Singletons;
using Assets.ArgoFramework.Scripts.Core.SyncCodes;
using Assets.ArgoFramework.Scripts.Core.SyncCodes.SyncScenario;
using Assets.ArgoFramework.Scripts.Core.SyncCodes.SyncScenario.Implementations;
using Assets.ArgoFramework.Scripts.Core.Audio;
using Assets.ArgoFramework.Scripts.Core.Tween;
using Assets.ArgoFramework.Scripts.Core.Tween.TweenObjects;
using Assets.ArgoFramework.Scripts.Core.Tween.TweenObjects.Base;
using Assets.Scripts.Scenes;
using Assets.Scripts.Scenes.Levels;
using Assets.Scripts.Scenes.MainScene.Catching.Defences;
using Assets.Scripts.Scenes.MainScene.Creeps;
using Assets.Scripts.Scenes.MainScene.Creeps.CreepTypes;

public class BigCreep : MonoBehaviour, IStepGetter
{
	public const float ROTATION_SPEED = 0.15f;

	private const float _CATCHER_SCALE_COEFF = 0.2f;
	/// <summary>
	/// Each of the two scale tweens in the hit motion uses this duration.
	/// </summary>
	private const float _CATCHER_TIME = 0.25f;

	public DefencesGroupCollection DefencesGroupCollection;
	public BombDefence BombDefence;
	public CreepBombDisposableDefence BombDisposableDefence;
	public UIWidget InRotateController;
	
	[ChooseFromList(typeof(CreepsUISounds))]
	public List<string> RotateSounds;
	public float ViewStep;
	/// <summary>
	/// Rest scale of the current catcher, read when it is assigned. Hit and scale scenarios target
	/// multiples of it, and the setter and the hit callback restore it.
	/// </summary>
	public Vector3 startCatcherScale;

	/// <summary>
	/// Readonly, but re-initialised with an angle template each time a group type is set.
	/// </summary>
	private readonly SelectAngleStrategy currentStrategy = new SelectAngleStrategy();

	private ISyncScenarioItem rotationTween;
	private ISyncScenarioItem hitMotion;
	private FixatedCollection<string> rotateSounds;

	private DefencesGroup currentGroup;
	private CreepCatcher creepCatcher;

	private ISyncScenarioItem _viewScenario;

	private void Awake()
    {
        rotateSounds = new RandomFixatedCollection<string>(RotateSounds);

		// Every view starts at value 0 and reads its step from this object through IStepGetter.
		initViewsOnDefence(BombDisposableDefence);

		foreach (DefencesGroup group in this.DefencesGroupCollection.DefencesGroups)
		{
			foreach (var defence in group.AllDefences)
				initViewsOnDefence(defence);
		}

		// On slow devices no view tween is created, so _viewScenario stays null and SetPause only
		// toggles the bomb lock.
		if (!Singleton<Game>.Instance.IsSlowGadget)
		{
			var defences = new List<DefenceView>(BombDisposableDefence.Views);
			foreach (DefencesGroup group in this.DefencesGroupCollection.DefencesGroups)
			{
				if (group != null)
					foreach (var defence in group.AllDefences)
						defences.AddRange(defence.Views);
			}

			// tweenFunc returns the elapsed time, so the views receive a value that grows with
			// time. With both limits at float.MaxValue, the tween in practice never completes.
			_viewScenario = new FloatTween(defences, float.MaxValue, float.MaxValue, tweenFunc).PlayAndReturnSelf();
		}
	}

	/// <summary>
	/// Ignores start, end and duration and returns the elapsed time as the value.
	/// </summary>
	private static float tweenFunc(float curTime, float startValue, float endValue, float duration)
    {
		return curTime;
    }

	public float Step
	{
		get { return ViewStep; }
	}

	public CreepCatcher CreepCatcher
	{
		get { return creepCatcher; }
		// Before switching, the old catcher's hit motion is stopped and its scale is reset, so it
		// is not left mid-squash.
		set
		{
			if (creepCatcher != null)
			{
				if (hitMotion != null)
					hitMotion.Stop();

				creepCatcher.transform.localScale = startCatcherScale;
			}

			// Assigning the same catcher still stops the hit motion and resets the scale, then
			// returns without re-reading startCatcherScale.
			if (creepCatcher == value)
				return;

			creepCatcher = value;
			startCatcherScale = CreepCatcher.transform.localScale;
		}
	}

	private void initViewsOnDefence(CreepDefence defence)
	{
		foreach (var view in defence.Views)
		{
			view.StepGetter = this;
			view.Value = 0;
		}
	}

	public void RotateDefence()
	{
		// Ignored until a group is chosen and while a rotation is running, so repeated calls
		// cannot stack rotations.
		if (CurrentGroup == null || !rotationTween.IsNullOrComplete())
			return;

		rotationTween = new CompositeItem(
			new RotationTween(
				currentGroup.Rigidbody,
				new Vector3(0, 0, currentGroup.RotationAngle),
				ROTATION_SPEED,
				TweenPerformer.Linear));
		
		rotationTween.Play();
        UIAudioPlayer.Instance.PlaySound(rotateSounds.GetNext());
	}
	
	public void OnHit()
	{
		// Runs as a coroutine because the screenshot is awaited before the animation starts.
		StartCoroutine(onHitCoroutine());
	}

	private IEnumerator onHitCoroutine()
	{
		// A hit that arrives while the hit motion is still playing is dropped.
		if (hitMotion != null && !hitMotion.IsComplete())
			yield break;

        // The axis rotation is saved, and the planet is rolled back for the screenshot. Afterwards
        // the saved rotation is reapplied and rotation restarts.
        var currentRotation = PrefabSingleton<LevelsController, LevelsController.PrefabPath>.Instance.CurrentPlanet.Axis.transform.localRotation;
        PrefabSingleton<LevelsController, LevelsController.PrefabPath>.Instance.CurrentPlanet.RolbackToStartValue(0f);

        yield return Singleton<Game>.Instance.ScreenShotMaker.MakeScreenShot(Singleton<Game>.Instance.GameController.ScreenShotCameras);
        PrefabSingleton<LevelsController, LevelsController.PrefabPath>.Instance.CurrentPlanet.Axis.transform.localRotation = currentRotation;
        PrefabSingleton<LevelsController, LevelsController.PrefabPath>.Instance.CurrentPlanet.StartRotate();
		// The catcher is stretched to 1.2x width and 0.9x height, then returned to its rest scale,
		// while the group's Rect alpha tweens to 0 over 0.5. The callback resets the scale so a
		// stopped motion leaves no deformation.
		hitMotion = new SyncScenario(
			new List<ISyncScenarioItem>
			{
				new CompositeItem(
					new SyncScenario(
						new ScaleTween(
							this.CreepCatcher,
							new Vector3(startCatcherScale.x * 1.2f, startCatcherScale.y * 0.9f, startCatcherScale.z),
							_CATCHER_TIME,
							EaseType.ElasticOut,
							TweenEndValueType.To,
							null),
						new ScaleTween(
							this.CreepCatcher,
							startCatcherScale,
							_CATCHER_TIME,
							EaseType.BounceOut,
							TweenEndValueType.To,
							null)),
					new AlphaTween(
						currentGroup.Rect,
						0,
						0.5f))
			},
			(scenario, force) => this.CreepCatcher.transform.localScale = startCatcherScale);

		hitMotion.Play();
	}

	/// <summary>
	/// Scales per axis relative to the rest scale: a rest scale of (2,2,1) with scaleDiff
	/// (0.5,0.5,1) targets (1,1,1).
	/// </summary>
	public ISyncScenarioItem GetScaleScenario(float duration, Vector3 scaleDiff)
	{
		return new ScaleTween(
			this.CreepCatcher,
			new Vector3(
				startCatcherScale.x * scaleDiff.x,
				startCatcherScale.y * scaleDiff.y,
				startCatcherScale.z * scaleDiff.z),
			duration,
			EaseType.Linear,
			TweenEndValueType.To,
			null);
	}

	public void SetPause(bool value)
	{
		this.BombDefence.IsLocked = value;
		if (_viewScenario != null)
		{
			if (value)
				_viewScenario.Pause();
			else
				_viewScenario.Play();
		}
	}

	public void PrepareGame()
	{
		if (hitMotion != null)
			hitMotion.Stop();

		// Assigning through the property records this catcher's current scale as the rest scale.
		CreepCatcher = PrefabSingleton<LevelsController, LevelsController.PrefabPath>.Instance.CurrentPlanet.CreepCatcher;
		BombDefence.Hide();
		BombDisposableDefence.Hide(true);
		
		if (currentGroup != null)
		{
			foreach (CreepDisposableDefence disposableDefence in currentGroup.DisposableDefences)
				disposableDefence.Hide(true);
		}
		SetDefenceGroupType(PrefabSingleton<LevelsController, LevelsController.PrefabPath>.Instance.CurrentLevelTemplate.InDefencesGroupType);
		{
			var controller = InRotateController;
			controller.gameObject.SetActive(true);
			// The controller is sized to the root's active width plus 4.
			controller.width = (int)controller.root.GetActiveWidth() + 4;
		}
	}


	/// <summary>
	/// When the group changes, the fraction of the old group's disposable defences that are showing
	/// carries over. With 2 of 4 showing (0.5) and 6 in the new group, CeilToInt(3.0) shows the
	/// first 3. When the group stays the same the fraction stays 0, so none are shown here.
	/// </summary>
	public void SetDefenceGroupType(DefencesGroupType groupType)
	{
		var allShowingCount = 0f;

		if (currentGroup == null || currentGroup.GroupType != groupType)
		{
			if (currentGroup != null)
			{
				allShowingCount = currentGroup.DisposableDefences.Count(d => d.IsShowing) / (float) currentGroup.DisposableDefences.Length;
				currentGroup.Hide();
			}

			currentGroup = this.DefencesGroupCollection.DefencesGroups.Find(g => g.GroupType == groupType);
		}

		currentGroup.PrepareGame();

		var count = Mathf.CeilToInt(currentGroup.DisposableDefences.Length*allShowingCount);

		for (int curIndex = 0; curIndex < count; curIndex++)
		{
			currentGroup.DisposableDefences[curIndex].Show(false);
		}

		this.CurrentStrategy.Init(SettingsSingleton<AngleSettings, AngleSettings.PrefabPath>.Instance.GetTemplate(groupType));
		// RocketUtils is re-initialised with the spawn radius on every group change.
		RocketUtils.Initialize(this, Singleton<Game>.Instance.GameController.SpawnController.Radius);
	}

	/// <summary>
	/// Hides every group but leaves currentGroup set.
	/// </summary>
	public void HideDefences()
	{
		foreach (DefencesGroup group in this.DefencesGroupCollection.DefencesGroups)
		{
			group.Hide();
		}
	}

	/// <summary>
	/// Null until SetDefenceGroupType first runs; RotateDefence checks this.
	/// </summary>
	public DefencesGroup CurrentGroup
	{
		get { return currentGroup; }
	}

	public SelectAngleStrategy CurrentStrategy
	{
		get { return currentStrategy; }
	}
}
