/*
 * Tap hint that tracks its source object. Start sets a shift vector, starts the click widget, then
 * runs a SyncCode singleton loop re-binding the cursor to sourceObject each frame. Stop ends the
 * loop and then the widget, and the shift keeps only its Y component.
 */
using Assets.ArgoFramework.Scripts.Core.Singletons;
using Assets.ArgoFramework.Scripts.Core.SyncCodes;
using System.Collections;
using UnityEngine;

public class HandCursorTapFollowingAnimation : HandCursorAnimation
{
    private const float shiftLength = 28f;
    private HandCursorClickAnimationWidget animationWidget;
    private IEnumerator actualizePositionCoroutineInvoke;

    public HandCursorTapFollowingAnimation(string sourceObjectId, HandCursorDirectionType direction)
        : base(sourceObjectId, direction) {
        animationWidget = handCursor.Icon.gameObject.GetComponent<HandCursorClickAnimationWidget>();
    }

    protected override void startImpl() {
        animationWidget.ShiftVector = getDefaultShiftVector(handCursor.State.Direction);

        animationWidget.StartAnimation();

        // Halts an earlier loop, so a restart never runs two at once.
        if (actualizePositionCoroutineInvoke != null) {
            Singleton<SyncCode>.Instance.StopCoroutine(actualizePositionCoroutineInvoke);
        }

        actualizePositionCoroutineInvoke = actualizePositionCoroutine();

        Singleton<SyncCode>.Instance.StartCoroutine(actualizePositionCoroutineInvoke);
    }

    protected override void stopImpl() {

        if (actualizePositionCoroutineInvoke != null) {
            Singleton<SyncCode>.Instance.StopCoroutine(actualizePositionCoroutineInvoke);
        }

        animationWidget.StopAnimation();
    }

    private Vector3 getDefaultShiftVector(HandCursorDirectionType cursorDirectionType) {
        // With X dropped after rotation, angle 90 keeps (0,-28,0), angle 45 gives about
        // (0,-19.8,0), and angle 0 gives a zero vector.
        Vector3 vector = Quaternion.Euler(HandCursorState.GetHandDirectionAngle(cursorDirectionType) * Vector3.forward) * Vector3.left * shiftLength;

        // maked incorrect shift by X; set it to zero
        vector.x = 0;

        return vector;
    }

    /// <summary>
    /// Runs until StopCoroutine, re-binding once per frame with the object's own pivot.
    /// </summary>
    private IEnumerator actualizePositionCoroutine() {
        while (true) {
            handCursor.ActualizeBindPosition(sourceObject);
            yield return null;
        }
    }
}
