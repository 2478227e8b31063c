/// <summary>
/// Motionless hint: start and stop do nothing, and prepare only resets the icon's local position to
/// zero.
/// </summary>
public class HandCursorEmptyAnimation : HandCursorAnimation
{
    public HandCursorEmptyAnimation(string sourceObjectId, HandCursorDirectionType direction)
        : base(sourceObjectId, direction) { }

    protected override void startImpl() {

    }

    protected override void stopImpl() {

    }

    protected override void prepareImpl() {
        handCursor.Icon.transform.localPosition = new UnityEngine.Vector3(0f, 0f, 0f);
    }
}
