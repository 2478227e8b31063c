/*
 * Contract for a scene controller that lists its dependent scenes and its local and external
 * subscenes and supplies a context object. It has coroutine hooks for when the scene is ready,
 * before and after show, before unload and on a state change.
 */
using System.Collections;
using System.Collections.Generic;
public interface ISceneController
{
	string GetSceneName();

	List<string> GetDependentScenes();

	List<Subscene> GetDependentLocalSubscenes();

	List<string> GetDependentExternalSubscenes();

	object GetSceneContext();

	IEnumerator OnSceneReady(object context);

	IEnumerator OnBeforeSceneShow(object context);

	IEnumerator OnAfterSceneShow(object context);

	IEnumerator OnBeforeSceneUnload(string newScenName);

	IEnumerator ChangeState(SceneState newState);
}
