/*
 * Unity component that makes its object pulse by adding an offset to its x and y scale each frame
 * while active. A timer moves between 0 and 1 at SpeedFactor times ArgoTime.DeltaTime and reverses
 * at each end. The added offset is AmplitudeFactor times (1 - timer). SetFlickering records the
 * base scale while inactive, resets the timer when starting, and restores the base scale.
 */
using Assets.ArgoFramework.Scripts.Core;
using Assets.ArgoFramework.Scripts.Core.TimeUtils;

using System.Diagnostics.CodeAnalysis;

using UnityEngine;

[DisallowMultipleComponent, SuppressMessage(
	"StyleCop.CSharp.NamingRules",
	"SA1304:NonPrivateReadonlyFieldsMustBeginWithUpperCaseLetter",
	Justification = "Use in inspector"), SuppressMessage(
	"StyleCop.CSharp.NamingRules",
	"SA1309:FieldNamesMustNotBeginWithUnderscore",
	Justification = "Use in inspector")]
public class ScalerWidget : MonoBehaviour
{
    private const float TIMER_DELAY = 1f;

    private const float DEFAULT_AMPLITUDE_FACTOR = 0.14f;

    private const float DEFAULT_SPEED_FACTOR = 2f;
    public float AmplitudeFactor = DEFAULT_AMPLITUDE_FACTOR; // via inspector
    public float SpeedFactor = DEFAULT_SPEED_FACTOR; // via inspector
    public ScalerWidgetInitializeStateType InitializeState = ScalerWidgetInitializeStateType.INACTIVE; // via inspector

    private bool Active;
    private float ObjectScale;
    private float TimerDirection = 1f;
    private float Timer;

    private void Awake()
    {
        SetFlickering(ScalerWidgetInitializeStateType.ACTIVE == InitializeState);
    }

    private void Update()
    {
        if (!Active)
        {
            return;
        }

        // With SpeedFactor 2, the timer crosses from 0 to 1 after 0.5 of accumulated DeltaTime, so
        // one full grow-and-shrink cycle takes 1.
        Timer += ArgoTime.DeltaTime * TimerDirection * SpeedFactor;

        if (Timer < 0f)
        {
            Timer = 0f;
            TimerDirection = 1;
        }
        else if (Timer > 1f)
        {
            Timer = 1f;
            TimerDirection = -1f;
        }

        // The offset peaks at the amplitude when the timer is 0 and is zero at 1; with amplitude
        // 0.14 and base scale 1, the scale swings between 1.14 and 1.
        SetHighlightSize(AmplitudeFactor * (1.0f - Timer), AmplitudeFactor * (1.0f - Timer));
    }

    public bool IsActive
    {
        get
        {
            return Active;
        }

        private set
        {
            Active = value;
        }
    }

    public void SetFlickering(bool status)
    {
        // The base scale is only read while inactive, so a call during a running pulse keeps the
        // original base instead of capturing an enlarged scale.
        if (!Active)
        {
            ObjectScale = gameObject.transform.localScale.x;
        }

        if (status)
        {
            Timer = 0f;
            TimerDirection = 1;
        }

        SetHighlightSize(0f, 0f);
        Active = status;
    }

    public void SetFlickering(bool status, float amplitudeFactor, float speedFactor)
    {
        AmplitudeFactor = amplitudeFactor;
        SpeedFactor = speedFactor;

        if (!Active)
        {
            ObjectScale = gameObject.transform.localScale.x;
        }

        if (status)
        {
            Timer = 0f;
            TimerDirection = 1;
        }

        SetHighlightSize(0f, 0f);
        Active = status;
    }

    private void SetHighlightSize(float width, float height)
    {
        gameObject.transform.localScale = new Vector3(
            ObjectScale + width, ObjectScale + height, gameObject.transform.localScale.z);
    }
}
