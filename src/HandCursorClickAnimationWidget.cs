using Assets.ArgoFramework.Scripts.Core.TimeUtils;
using UnityEngine;

/// <summary>
/// Presses over and over: the object moves by ShiftVector from where it stood at the start and
/// back, once per Period seconds, until stopped; stopping puts it back.
/// </summary>
public class HandCursorClickAnimationWidget : MonoBehaviour
{
    public float Period = 0.8f;

    private Vector3 startPosition;
    private float time = -1f;

    public Vector3 ShiftVector { get; set; }

    public void StartAnimation()
    {
        if (time < 0f)
            startPosition = transform.localPosition;
        time = 0f;
    }

    public void StopAnimation()
    {
        if (time >= 0f)
            transform.localPosition = startPosition;
        time = -1f;
    }

    private void Update()
    {
        if (time < 0f) return;

        time += ArgoTime.DeltaTime;
        transform.localPosition = startPosition + ShiftVector * Mathf.PingPong(2f * time / Period, 1f);
    }
}
