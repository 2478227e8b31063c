/*
 * Swipe hint tied to a destination object looked up by id at construction. Prepare moves the
 * cursor to the view axis at the destination's depth. It then gives the swipe widget a shift from
 * the destination's camera-relative position toward that axis, clamped to a half-screen length and
 * centered on the cursor.
 */
using Assets.ArgoFramework.Scripts.Core.Helpers;
using Assets.ArgoFramework.Scripts.Core.Singletons;
using UnityEngine;
using System;

public class HandCursorSwipeToObjectAnimation : HandCursorAnimation
{
    private HandCursorSwipeAnimationWidget animationWidget;
    private readonly InteractiveUIObject destinationObject;

    public HandCursorSwipeToObjectAnimation(string sourceObjectId, string destinationObjectId, HandCursorDirectionType direction)
        : base(sourceObjectId, direction) {
        animationWidget = handCursor.gameObject.GetComponent<HandCursorSwipeAnimationWidget>();
        destinationObject = Singleton<InteractiveUIManager>.Instance.GetInteractiveObjectById(destinationObjectId);
    }

    protected override void prepareImpl() {
        handCursor.BindToCameraCenter(destinationObject.gameObject, handCursor.State.Direction);
        Camera camera = destinationObject.gameObject.GetRelevantCameraByHierarchy();

        Vector3 normalizedDestinationPosition = camera.GetCameraRelativePositionVector(destinationObject.transform.position);
        Ray ray = camera.ScreenPointToRay(new Vector3(camera.pixelWidth / 2f, camera.pixelHeight / 2f));

        Vector3 vectorTowardDestination = normalizedDestinationPosition;
        Vector3 destinationProjectionInFrontOfCamera = Vector3.Project(vectorTowardDestination, ray.direction);

        // The limit is GetSizeOfPixel at the destination times half the shorter screen side. A
        // shorter vector passes unchanged, and a destination on the axis gives zero shift.
        Vector3 shiftFromCenter = Vector3.ClampMagnitude(
            destinationProjectionInFrontOfCamera - normalizedDestinationPosition
            , handCursor.gameObject.GetRelevantCameraByHierarchy().GetSizeOfPixel(destinationObject.transform) * (Math.Min(Screen.width, Screen.height) / 2f));

        // Backing the start off by half the shift centers the swipe on the cursor's axis point.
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
