/*
 * A UI group of regular, additional and disposable defences. PrepareGame reactivates the object,
 * restores the rotation captured in Awake, fades the group in and hides the extra defences.
 * ShowAdditialal and HideAdditialal rescale every additional defence part, then return a cached
 * show or hide composite.
 */
using System.Collections.Generic;
using Assets.ArgoFramework.Scripts.Core.Tween;
using Assets.ArgoFramework.Scripts.Core.Tween.TweenObjects;
using Assets.ArgoFramework.Scripts.Core.SyncCodes.SyncScenario;
using Assets.ArgoFramework.Scripts.Core.SyncCodes.SyncScenario.Implementations;
using Assets.Scripts.Scenes.Levels;
using UnityEngine;
using Assets.Scripts.Scenes.MainScene.Creeps.CreepTypes;
using Assets.Scripts.Scenes.MainScene.Catching.Defences;
using Assets.Scripts.Scenes.Levels.Waves.Conditions.Creeps;

[RequireComponent(typeof(UIRect))]
[ExecuteInEditMode]

public class DefencesGroup : MonoBehaviour {
	public readonly static Vector3 DefenceScale = new Vector3 (71.1f, 700f, 71.1f);
	public readonly static Vector3 AdditianalDefenceScale = new Vector3 (63f, 700f, 63f);

	public DefencesGroupType GroupType;
	public float RotationAngle;
	public UIRect Rect;
	public Rigidbody Rigidbody;
	public CreepDefence[] Defences;
	public CreepAdditonalDefence[] AdditonalDefences;
	public CreepDisposableDefence[] DisposableDefences;

	[System.NonSerialized] public Quaternion StartLocalRotation; 
	[System.NonSerialized] public RocketUtils RocketUtils;

	private ISyncScenarioItem _showAdditialalItem;
	private ISyncScenarioItem _hideAdditialalItem;

	private void Awake()
	{
		// The rotation is captured once so PrepareGame can undo any rotation applied during play.
		this.StartLocalRotation = this.transform.localRotation;
	}

	public void Hide()
	{
		gameObject.SetActive (false);
		Rect.alpha = 0;
	}

	public void PrepareGame()
	{
		gameObject.SetActive (true);
		transform.localRotation = StartLocalRotation;
		AlphaTween.Play (Rect, 1);

		// Additional defences start transparent and disposable ones hidden, so a new game opens
		// without them.
		foreach (var additonalDefence in AdditonalDefences) {
			additonalDefence.View.alpha = 0;
		}
		foreach (var disposableDefence in DisposableDefences) {
			disposableDefence.Hide (true);
		}
	}
	/// <summary>
	/// Yields regular, then additional, then disposable defences, lazily on each enumeration.
	/// </summary>
	public IEnumerable<CreepDefence> AllDefences {
		get {
			foreach (var item in Defences) {
				yield return item;
			}
			foreach (var item in AdditonalDefences) {
				yield return item;
			}
			foreach (var item in DisposableDefences) {
				yield return item;
			}
		}
	}
	public ISyncScenarioItem ShowAdditialal()
	{
		foreach (var additonalDefence in AdditonalDefences) {
			foreach (var part in additonalDefence.DefenceParts) {
				part.transform.transform.localScale = DefenceScale;
			}
		}

		// The composite is built on the first call and reused afterwards, so later changes to
		// AdditonalDefences are not included in it. The scale reset above still runs on every
		// call.
		return _showAdditialalItem ?? (_showAdditialalItem = createShowAdditialalItem());
	}

	private ISyncScenarioItem createShowAdditialalItem()
	{
		var showAdditialalItem = new List<ISyncScenarioItem>();
		foreach (var item in AdditonalDefences)
		{
			showAdditialalItem.Add(item.Show());
		}
		return new CompositeItem(showAdditialalItem);
	}

	

	public ISyncScenarioItem HideAdditialal()
	{
		foreach (var additonalDefence in AdditonalDefences) {
			foreach (var part in additonalDefence.DefenceParts) {
				part.transform.transform.localScale = AdditianalDefenceScale;
			}
		}
		// The parts shrink to AdditianalDefenceScale (63 wide instead of 71.1) before the cached
		// hide composite is returned.
		return _hideAdditialalItem ?? (_hideAdditialalItem = createHideAdditialalItem());
	}

	private ISyncScenarioItem createHideAdditialalItem()
	{
		var hideAdditialalItem = new List<ISyncScenarioItem>();
		foreach (var item in AdditonalDefences)
		{
			hideAdditialalItem.Add(item.Hide());
		}
		return new CompositeItem(hideAdditialalItem);
	}
}
