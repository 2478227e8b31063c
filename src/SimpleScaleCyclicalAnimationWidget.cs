using Assets.ArgoFramework.Scripts.Core.TimeUtils;
using UnityEngine;

/// <summary>
/// Pulses the scale between the object's own scale and ScaleFactor times it, once per Period
/// seconds, until stopped; stopping restores the scale. With InitialState ACTIVE it starts by itself.
/// </summary>
public class SimpleScaleCyclicalAnimationWidget : MonoBehaviour
{
    public CyclicalAnimationWidgetStateType InitialState;
    public float ScaleFactor = 1.1f;
    public float Period = 1f;

    private Vector3 startScale;
    private float time = -1f;

    private void Start()
    {
        if (InitialState == CyclicalAnimationWidgetStateType.ACTIVE)
            StartAnimation();
    }

    private void Update()
    {
        if (IsComplete()) return;

        time += ArgoTime.DeltaTime;
        transform.localScale = startScale * (1f + (ScaleFactor - 1f) * Mathf.PingPong(2f * time / Period, 1f));
    }

    public bool IsComplete()
    {
        return time < 0f;
    }

    public void StartAnimation()
    {
        if (IsComplete())
            startScale = transform.localScale;
        time = 0f;
    }

    public void StopAnimation()
    {
        if (!IsComplete())
            transform.localScale = startScale;
        time = -1f;
    }
}
