/*
 * Hint without an animation widget that keeps the cursor on its source object. Start runs a loop
 * on the SyncCode singleton calling ActualizeBindPosition every frame, stop halts it, and prepare
 * does nothing.
 */
using Assets.ArgoFramework.Scripts.Core.Singletons;
using Assets.ArgoFramework.Scripts.Core.SyncCodes;
using System.Collections;
using UnityEngine;

public class HandCursorEmptyFollowingAnimation : HandCursorAnimation
{
    private IEnumerator actualizePositionCoroutineInvoke;

    public HandCursorEmptyFollowingAnimation(string sourceObjectId, HandCursorDirectionType direction)
        : base(sourceObjectId, direction) { }

    protected override void startImpl() {
        // Halts the loop of an earlier start first, so only one loop moves the cursor. The field
        // is not cleared on stop.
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
    }

    protected override void prepareImpl() {
        
    }

    private IEnumerator actualizePositionCoroutine() {
        while (true) {
            handCursor.ActualizeBindPosition(sourceObject);
            yield return null;
        }
    }
}
