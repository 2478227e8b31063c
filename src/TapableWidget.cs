/*
 * Unity component that plays a tap sound and a short scale bounce on ScaleTarget, which defaults
 * to its own object. The bounce first tweens the scale with a shift of ScaleFactor over
 * ScaleInTime, then tweens back to the scale read at the start over ScaleOutTime. It runs as a
 * coroutine on the SyncCode singleton. A flag blocks new taps until the bounce ends.
 */
using Assets.ArgoFramework.Scripts.Core;
using Assets.ArgoFramework.Scripts.Core.Audio;
using Assets.ArgoFramework.Scripts.Core.ConstantsContainers;
using Assets.ArgoFramework.Scripts.Core.Singletons;
using Assets.ArgoFramework.Scripts.Core.SyncCodes;
using Assets.ArgoFramework.Scripts.Core.Tween;
using Assets.ArgoFramework.Scripts.Core.Tween.TweenObjects;

using System.Collections;
using System.Diagnostics.CodeAnalysis;

using UnityEngine;

[DisallowMultipleComponent, SuppressMessage(
	"StyleCop.CSharp.NamingRules",
	"SA1304:NonPrivateReadonlyFieldsMustBeginWithUpperCaseLetter",
	Justification = "Use in inspector"), SuppressMessage(
	"StyleCop.CSharp.NamingRules",
	"SA1309:FieldNamesMustNotBeginWithUnderscore",
	Justification = "Use in inspector")]
public class TapableWidget : MonoBehaviour
{
    /// <summary>
    /// TAP constants.
    /// </summary>
    [ChooseFromRegisteredList(typeof(UISounds))]
    public string OnTapSound = "DEFAULT_TAP"; // via inspector
    public GameObject ScaleTarget;
    private float ScaleFactor = 0.05f;
    private float ScaleInTime = 0.15f;

    private float ScaleOutTime = 0.05f;

    /// <summary>
    /// True from the start of a bounce to its end; taps that arrive meanwhile are dropped,
    /// including their sound.
    /// </summary>
    private bool coroutineAnimation;

    private void Awake()
    {
        if (null == ScaleTarget)
        {
            // Without an assigned target, the component bounces its own object.
            ScaleTarget = gameObject;
        }
    }

    private void OnClick()
    {
        AnimateTap();
    }

    /// <summary>
    /// Process tap tested with tested widget (gameobject has BoxCollider and NGUI-collider).
    /// </summary>
    public void AnimateTap(bool silently = false)
    {
        if (!coroutineAnimation)
        {
            Singleton<SyncCode>.Instance.StartCoroutine(OnClickCoroutine(silently));
        }
    }

    private IEnumerator OnClickCoroutine(bool silently)
    {
        coroutineAnimation = true;

        if (!silently)
        {
            UIAudioPlayer.Instance.PlaySound(OnTapSound);
        }

        // Read before the first tween so that the second one returns to this exact size and
        // repeated taps do not compound the growth.
        var scale = ScaleTarget.transform.localScale;

        yield return Singleton<SyncCode>.Instance.WaitOperations(new ScaleTween(
            ScaleTarget,
            new Vector3(ScaleFactor, ScaleFactor, ScaleFactor),
            ScaleInTime,
            EaseType.QuadIn,
            TweenEndValueType.Shift,
            null).PlayAndReturnSelf());
        yield return Singleton<SyncCode>.Instance.WaitOperations(new ScaleTween(ScaleTarget, scale, ScaleOutTime, EaseType.Linear, TweenEndValueType.To, null).PlayAndReturnSelf());

        coroutineAnimation = false;
    }
}
