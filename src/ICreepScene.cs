/*
 * Contract for a scene with coroutine hooks before and after hiding and showing. The after-show
 * step is split into blocked and unblocked variants. The contract also exposes the scene's content
 * objects, an active switch, its camera direction, planet scale and name.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using ArgoFramework;
using Assets.Scripts.Scenes.Levels;
using Assets.Scripts.Scenes.CreepSceneLoaders;
public interface ICreepScene : ILogContext
{
	void AfterFirstShow();

	IEnumerator BeforeHide(object context);

	IEnumerator AfterHide(object context);

	IEnumerator BeforeShow(object context);

	IEnumerator AfterShowBlocked(object context);

	IEnumerator AfterShowUnblocked(object context);

	List<GameObject> GetContent();

	void SetActive(bool value);

	CameraDirection CameraDirection
	{
		get;
	}

	Vector3 PlanetScale
	{
		get;
	}

	CreepSceneName Name
	{
		get;
	}
}
