using Assets.ArgoFramework.Scripts.Core.TimeUtils;
using UnityEngine;

/// <summary>
/// Swipes over and over: the object goes from GlobalStartPosition by GlobalShiftVector in Duration
/// seconds, waits Pause seconds and starts again, until stopped; stopping puts it at the start.
/// </summary>
public class HandCursorSwipeAnimationWidget : MonoBehaviour
{
    public float Duration = 1f;
    public float Pause = 0.5f;

    private float time = -1f;

    public Vector3 GlobalStartPosition { get; set; }

    public Vector3 GlobalShiftVector { get; set; }

    public void StartAnimation()
    {
        time = 0f;
    }

    public void StopAnimation()
    {
        if (time >= 0f)
            transform.position = GlobalStartPosition;
        time = -1f;
    }

    private void Update()
    {
        if (time < 0f) return;

        time = (time + ArgoTime.DeltaTime) % (Duration + Pause);
        transform.position = GlobalStartPosition + GlobalShiftVector * Mathf.Clamp01(time / Duration);
    }
}
