/*
 * Unity component that loops an animation on its object: move by ShiftVector, fade alpha to 0,
 * snap back to the starting position and restore alpha. The coroutines run on the SyncCode
 * singleton, not on this component. Active asks the loop to keep going, and Animate marks that a
 * loop is running. StopFlickering clears Active and waits until the running loop finishes its
 * current iteration.
 */
using Assets.ArgoFramework.Scripts.Core;
using Assets.ArgoFramework.Scripts.Core.Singletons;
using Assets.ArgoFramework.Scripts.Core.SyncCodes;
using Assets.ArgoFramework.Scripts.Core.Tween;
using Assets.ArgoFramework.Scripts.Core.Tween.TweenObjects;

using System.Collections;
using System.Diagnostics.CodeAnalysis;

using UnityEngine;

[DisallowMultipleComponent, SuppressMessage(
	"StyleCop.CSharp.NamingRules",
	"SA1309:FieldNamesMustNotBeginWithUnderscore",
	Justification = "Use in inspector")]
public class ShiftAndFadeWidget : MonoBehaviour
{
    public Vector2 ShiftVector = new Vector2(20f, 0f); // via inspector
    public float ShiftSpeedFactor = 0.5f; // via inspector
    public float FadeSpeedFactor = 0.2f; // via inspector
    public ShiftAndFadeWidgetStateType InitializeState = ShiftAndFadeWidgetStateType.INACTIVE; // via inspector

    private bool Active;
    private bool Animate;

    protected void Awake()
    {
        SetFlickering(ShiftAndFadeWidgetStateType.ACTIVE == InitializeState);
    }

    protected void OnDestroy()
    {
        // Clearing both flags makes the loop on the singleton end after its current iteration, and
        // makes the remaining steps of that iteration skip.
        Active = false;
        Animate = false;
    }

    public bool IsFlickering()
    {
        return Active;
    }

    public void SetFlickering(bool status)
    {
        Active = status;

        // Starting while a loop is already running first waits, inside StartAnimation, for the old
        // loop to end.
        if (Active)
        {
            Singleton<SyncCode>.Instance.StartCoroutine(StartAnimation());
        }
    }

    public Coroutine StopFlickering()
    {
        return Singleton<SyncCode>.Instance.StartCoroutine(StopAnimation());
    }

    private IEnumerator StopAnimation()
    {
        Active = false;

        while (Animate)
        {
            yield return null;
        }
    }

    private IEnumerator StartAnimation()
    {
        // Stopping an earlier loop clears Active, so Active must be set again afterwards.
        yield return StopFlickering();

        Active = true;
        Animate = true;

        while (Active)
        {
            yield return Singleton<SyncCode>.Instance.StartCoroutine(_DoAnimationIteration());
        }

        Animate = false;
    }

    private IEnumerator _DoAnimationIteration()
    {
        var pos = new Vector3(0, 0);

        if (Animate)
        {
            // The position is saved before the move so the snap-back below returns to it; each
            // step rechecks Animate so that OnDestroy in mid-iteration skips the steps still to
            // come.
            pos = gameObject.transform.localPosition;
        }

        if (Animate)
        {
            yield return Singleton<SyncCode>.Instance.WaitOperations(
                new MoveTween(
                    gameObject,
                    new Vector3(ShiftVector.x, ShiftVector.y),
                    ShiftSpeedFactor,
                    EaseType.Linear,
                    TweenSpace.Local,
                    TweenEndValueType.On,
                    null).PlayAndReturnSelf());
        }

        if (Animate)
        {
            yield return Singleton<SyncCode>.Instance.WaitOperations(
                new AlphaTween(gameObject, 0f, FadeSpeedFactor, EaseType.Linear, TweenEndValueType.To, null).PlayAndReturnSelf());
        }

        if (Animate)
        {
            gameObject.transform.localPosition = pos;
        }

        if (Animate)
        {
            yield return Singleton<SyncCode>.Instance.WaitOperations(
                new AlphaTween(gameObject, 1f, 0.01f, EaseType.Linear, TweenEndValueType.To, null).PlayAndReturnSelf());
        }
    }
}
