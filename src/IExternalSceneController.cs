using System.Collections;
using System.Collections.Generic;
using UnityEngine;
/// <summary>
/// Contract for a scene controller that exposes its name, local and external subscenes, context and
/// root object. It also has coroutine hooks for readiness, show and hide.
/// </summary>
public interface IExternalSceneController
{
	string GetSceneName();

	List<Subscene> GetSubscenes();

	List<string> GetExternalSubscenes();

	object GetContext();

	IEnumerator OnSceneReady();

	IEnumerator Show(object context);

	IEnumerator Hide(object context);

	bool IsActive();

	GameObject GetSceneObject();
}
