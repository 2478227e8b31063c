/*
 * Swipe hint across the screen center along a fixed, normalized direction. Prepare uses the
 * right-bottom hand direction whatever direction the constructor got.
 */
using Assets.ArgoFramework.Scripts.Core.Helpers;
using UnityEngine;
using System;

public class HandCursorSwipeAnimation : HandCursorAnimation
{
    private readonly Vector3 directionVector;
    private HandCursorSwipeAnimationWidget animationWidget;

    public HandCursorSwipeAnimation(string sourceObjectId, HandCursorDirectionType direction, Vector3 directionVector)
        : base(sourceObjectId, direction) {
        this.directionVector = directionVector.normalized;
        animationWidget = handCursor.gameObject.GetComponent<HandCursorSwipeAnimationWidget>();
    }

    protected override void prepareImpl() {
        // Passing the cursor itself puts it on the view axis at its current depth.
        handCursor.BindToCameraCenter(handCursor.gameObject, HandCursorDirectionType.RIGHT_BOTTOM);
        // The length is GetSizeOfPixel at the cursor times half the shorter screen side, 540 on a
        // 1920x1080 screen. The start backs off half of it, so the swipe runs from center −
        // shift/2 to center + shift/2.
        Vector3 shiftFromCenter = directionVector * handCursor.Icon.gameObject.GetRelevantCameraByHierarchy().GetSizeOfPixel(handCursor.transform) * (Math.Min(Screen.width, Screen.height) / 2f);
        animationWidget.GlobalStartPosition = handCursor.transform.position - shiftFromCenter / 2;
        handCursor.transform.position = animationWidget.GlobalStartPosition;
        animationWidget.GlobalShiftVector = shiftFromCenter;
    }

    protected override void startImpl() {
        animationWidget.StartAnimation();
    }

    protected override void stopImpl() {
        animationWidget.StopAnimation();
    }
}
