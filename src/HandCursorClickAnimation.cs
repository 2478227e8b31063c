/*
 * Click hint: start gives the icon's click widget a shift vector from the cursor's current
 * direction and starts it, and stop stops the widget.
 */
using UnityEngine;

public class HandCursorClickAnimation : HandCursorAnimation
{
    private const float shiftLength = 28f;
    private HandCursorClickAnimationWidget animationWidget;

    public HandCursorClickAnimation(string sourceObjectId, HandCursorDirectionType direction)
        : base(sourceObjectId, direction) {
        animationWidget = handCursor.Icon.GetComponent<HandCursorClickAnimationWidget>();
    }

    protected override void startImpl() {
        animationWidget.ShiftVector = getDefaultShiftVector(handCursor.State.Direction); ;

        animationWidget.StartAnimation();
    }

    protected override void stopImpl() {
        animationWidget.StopAnimation();
    }

    private Vector3 getDefaultShiftVector(HandCursorDirectionType cursorDirectionType) {
        // Vector3.left turned about Z by the hand direction angle, times 28, so angle 0 gives
        // (-28,0,0) and angle 90 gives (0,-28,0).
        Vector3 vector = Quaternion.Euler(HandCursorState.GetHandDirectionAngle(cursorDirectionType) * Vector3.forward) * Vector3.left * shiftLength;

        return vector;
    }
}
