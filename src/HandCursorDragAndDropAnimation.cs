/*
 * Drag-and-drop hint from a source object to a target object looked up by id at construction.
 * Prepare places the cursor and gives the drag widget a global start point and shift. Start and
 * stop just drive the widget.
 */
using Assets.ArgoFramework.Scripts.Core.Helpers;
using Assets.ArgoFramework.Scripts.Core.Singletons;
using UnityEngine;

public class HandCursorDragAndDropAnimation : HandCursorAnimation
{
    private HandCursorDragAndDropAnimationWidget animationWidget;
    private InteractiveUIObject targetObject;

    public HandCursorDragAndDropAnimation(string sourceObjectId, string targetObjectId, HandCursorDirectionType direction)
        : base(sourceObjectId, direction) {
        animationWidget = handCursor.gameObject.GetComponent<HandCursorDragAndDropAnimationWidget>();
        targetObject = Singleton<InteractiveUIManager>.Instance.GetInteractiveObjectById(targetObjectId);
    }

    protected override void prepareImpl() {
        handCursor.Bind(sourceObject, handCursor.State.Direction, new Vector3(0f, 0f, 0f));
        Vector3 sourceObjectGlobalPosition = sourceObject.transform.position + sourceObject.gameObject.GetShiftInGlobalPoints(sourceObject.Pivot);
        Vector3 targetObjectGlobalPosition = targetObject.transform.position + targetObject.gameObject.GetShiftInGlobalPoints(targetObject.Pivot);

        animationWidget.GlobalStartPosition = handCursor.transform.position;
        // The start is the cursor at the source's position with zero pivot, while the shift runs
        // between the pivot-adjusted positions. The end point is therefore target position +
        // target pivot shift − source pivot shift.
        animationWidget.GlobalShiftVector = targetObjectGlobalPosition - sourceObjectGlobalPosition;
    }

    protected override void startImpl() {
        animationWidget.StartAnimation();
    }

    protected override void stopImpl() {
        animationWidget.StopAnimation();
    }
}
