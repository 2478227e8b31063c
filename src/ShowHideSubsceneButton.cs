/*
 * Unity component that, on a click message while it is enabled and its object is active, asks the
 * SubsceneManager singleton to apply ActionType to the named subscene. With ShowHideSceneUI set,
 * it instead runs a coroutine on the SyncCode singleton that also switches the current scene's
 * state, waiting for each step to finish before starting the next.
 */
using Assets.ArgoFramework.Scripts.Core;
using Assets.ArgoFramework.Scripts.Core.Common;
using Assets.ArgoFramework.Scripts.Core.Singletons;
using Assets.ArgoFramework.Scripts.Core.SyncCodes;

using System.Collections;
using System.Diagnostics.CodeAnalysis;

using UnityEngine;

[SuppressMessage(
	"StyleCop.CSharp.NamingRules",
	"SA1309:FieldNamesMustNotBeginWithUnderscore",
	Justification = "Use in inspector")]
public class ShowHideSubsceneButton : MonoBehaviour
{
    public string SubsceneName; // via inspector

    public SubsceneViewActionType ActionType; // via inspector

    public bool ShowHideSceneUI;

    private void OnClick()
    {
        // Clicks on a disabled component or an inactive object are ignored.
        if (!enabled || !gameObject.activeInHierarchy)
        {
            return;
        }

        if (!ShowHideSceneUI)
        {
            Singleton<SubsceneManager>.Instance.UpdateView(
                    ActionType, SubsceneName);
        }
        else
        {
            Singleton<SyncCode>.Instance.StartCoroutine(showHideSubsceneCoroutine());
        }
    }

    private IEnumerator showHideSubsceneCoroutine()
    {
        switch (ActionType)
        {
            case SubsceneViewActionType.SHOW:
                {
                    // On show the scene goes to background mode before the subscene view updates.
                    yield return Singleton<SceneManager>.Instance.SetCurrentSceneState(SceneState.BackgroundMode);

                    yield return Singleton<SubsceneManager>.Instance.UpdateView(ActionType, SubsceneName);
                }
                break;

            // Fade uses the reverse order of show: the subscene view updates first, then the scene
            // returns to active mode.
            case SubsceneViewActionType.FADE:
                {
                    yield return Singleton<SubsceneManager>.Instance.UpdateView(ActionType, SubsceneName);

                    yield return Singleton<SceneManager>.Instance.SetCurrentSceneState(SceneState.ActiveMode);
                }
                break;

            // Other actions only update the view and leave the scene state as it is.
            default:
                {
                    yield return Singleton<SubsceneManager>.Instance.UpdateView(ActionType, SubsceneName);
                }
                break;
        }
    }
}
