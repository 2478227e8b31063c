/*
 * Places the hand cursor relative to a camera and orients its icon from a HandCursorState. Bind
 * and BindToCameraCenter move the cursor and then set a new state for the given direction.
 * ActualizeBindPosition only moves it, which is what the following animations here call every
 * frame.
 */
using Assets.ArgoFramework.Scripts.Core.Helpers;
using Assets.ArgoFramework.Scripts.Core.Singletons;
using UnityEngine;
using System;
using System.Xml.Serialization;

public class HandCursor : MonoBehaviour
{
    public UIWidget Icon;

    private HandCursorState state;


    /// <summary>
    /// Projects the camera-to-object vector onto the ray through the screen center, so the cursor
    /// lands on the view axis at the object's depth rather than on the object.
    /// </summary>
    public void BindToCameraCenter(GameObject obj, HandCursorDirectionType direction) {
        var camera = gameObject.GetRelevantCameraByHierarchy();
        var ray = camera.ScreenPointToRay(new Vector3(camera.pixelWidth / 2f, camera.pixelHeight / 2f));

        Vector3 destinationRelativePosition = obj.transform.position - camera.gameObject.transform.position;

        Vector3 vectorTowardDestination = destinationRelativePosition;
        Vector3 destinationProjectionInFrontOfCamera = Vector3.Project(vectorTowardDestination, ray.direction);

        gameObject.SetCameraRelativePositionVector(destinationProjectionInFrontOfCamera);
        setState(new HandCursorState(direction));
    }

    public void Bind(InteractiveUIObject obj, HandCursorDirectionType direction, Nullable<Vector3> objectPivot = null) {
        ActualizeBindPosition(obj, objectPivot);
        setState(new HandCursorState(direction));
    }

    public void ActualizeBindPosition(InteractiveUIObject obj, Nullable<Vector3> objPivot = null) {
        var objectPositionInCamera = obj.gameObject.GetCameraRelativePositionVector();

        // With no pivot, the object's GetPivot value is converted to a global shift. An explicit
        // value is added as given, so a zero vector puts the cursor at the object's
        // camera-relative position.
        var pivot = objPivot == null ? obj.gameObject.GetShiftInGlobalPoints(obj.GetPivot()) : (Vector3)objPivot;
        gameObject.SetCameraRelativePositionVector(objectPositionInCamera + pivot);
    }

    public HandCursorState State {
        get { return state; }
    }

    public UIWidget Widget {
        get { return Icon; }
    }

    private void setState(HandCursorState state) {
        this.state = state;
        Icon.transform.localPosition = this.state.OffsetFromTarget * -1;
        Icon.transform.localRotation = Quaternion.Euler(0, 0, state.Rotation);
    }
}
