/*
 * Click hint that tracks its source object. Start sets the 28-unit shift, starts the click widget,
 * then runs a loop on the SyncCode singleton that re-binds the cursor to sourceObject each frame.
 * Stop ends that loop before stopping the widget.
 */
using Assets.ArgoFramework.Scripts.Core.Singletons;
using Assets.ArgoFramework.Scripts.Core.SyncCodes;
using System.Collections;
using UnityEngine;

public class HandCursorClickFollowingAnimation : HandCursorAnimation
{
    private const float shiftLength = 28f;
    private HandCursorClickAnimationWidget animationWidget;
    private IEnumerator actualizePositionCoroutineInvoke;

    public HandCursorClickFollowingAnimation(string sourceObjectId, HandCursorDirectionType direction)
        : base(sourceObjectId, direction) {
        animationWidget = handCursor.Icon.gameObject.GetComponent<HandCursorClickAnimationWidget>();
    }

    protected override void startImpl() {
        animationWidget.ShiftVector = getDefaultShiftVector(handCursor.State.Direction);

        animationWidget.StartAnimation();

        // Stops the loop from an earlier start, so repeated starts never leave two loops moving
        // the cursor.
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
        Vector3 vector = Quaternion.Euler(HandCursorState.GetHandDirectionAngle(cursorDirectionType) * Vector3.forward) * Vector3.left * shiftLength;

        return vector;
    }

    /// <summary>
    /// Never finishes by itself; only StopCoroutine ends it. It re-binds with a null pivot, so the
    /// object's own pivot is used each frame.
    /// </summary>
    private IEnumerator actualizePositionCoroutine() {
        while (true) {
            handCursor.ActualizeBindPosition(sourceObject);
            yield return null;
        }
    }
}
