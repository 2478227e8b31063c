/*
 * Spins the Loader widget continuously while this component is enabled. Each enable resets the
 * rotation and runs a coroutine that replays a 3-second linear full turn around z in a loop.
 * Disabling the component stops the tween.
 */
using System.Collections;

using UnityEngine;

using Assets.ArgoFramework.Scripts.Core.SyncCodes;
using Assets.ArgoFramework.Scripts.Core.Tween;
using Assets.ArgoFramework.Scripts.Core.Tween.TweenObjects;

using SyncScenario = Assets.ArgoFramework.Scripts.Core.SyncCodes.SyncScenario;

public class RequestWaiterController : MonoBehaviour
{
    #region public

    public UIWidget Loader;

    #endregion

    #region private

    private SyncScenario.ISyncScenarioItem syncScenario;

    #endregion

    #region MonoBehaviour implementation

    private void OnEnable()
    {
        this.StartCoroutine(this.animateCoroutine());
    }

    private void OnDisable()
    {
        if (this.syncScenario != null)
        {
            this.syncScenario.Stop();
        }
    }

    #endregion

    /// <summary>
    /// Creates the rotation tween only once and reuses it across enables.
    /// </summary>
    private void Init()
    {
        if (this.syncScenario != null)
        {
            return;
        }

        // A −360° turn about z over 3 seconds with linear easing, in global space.
        this.syncScenario = new RotationTween(this.Loader.transform, new Vector3(0, 0, -360), 3, EaseType.Linear, TweenSpace.Global);
    }

    private IEnumerator animateCoroutine()
    {
        Init();

        // Resets the angle so that every enable starts the spin from zero.
        this.Loader.transform.localRotation = Quaternion.identity;

        while (true)
        {
            // Waits for each full turn to finish before starting the next, so the loop runs until
            // the coroutine is stopped.
            yield return this.WaitOperations(this.syncScenario.PlayAndReturnSelf());
        }
    }
}
