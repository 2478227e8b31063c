using UnityEngine;

/// <summary>
/// How the hand stands at its target: the icon drawn pointing left is turned by the direction's
/// angle and kept OffsetFromTarget away, so one press of the click animation reaches the target.
/// </summary>
public class HandCursorState
{
    private const float offsetLength = 28f;

    public HandCursorState(HandCursorDirectionType direction)
    {
        Direction = direction;
        Rotation = GetHandDirectionAngle(direction);
        OffsetFromTarget = Quaternion.Euler(0f, 0f, Rotation) * Vector3.left * offsetLength;
    }

    public HandCursorDirectionType Direction { get; private set; }

    public float Rotation { get; private set; }

    public Vector3 OffsetFromTarget { get; private set; }

    /// <summary>
    /// The hand stands on the named side of the target and points at it: RIGHT points left (0),
    /// TOP points down (90), LEFT points right (180), BOTTOM points up (-90).
    /// </summary>
    public static float GetHandDirectionAngle(HandCursorDirectionType direction)
    {
        switch (direction)
        {
            case HandCursorDirectionType.RIGHT_TOP:
                return 45f;
            case HandCursorDirectionType.RIGHT_BOTTOM:
                return -45f;
            case HandCursorDirectionType.LEFT_TOP:
                return 135f;
            case HandCursorDirectionType.LEFT:
                return 180f;
            case HandCursorDirectionType.LEFT_BOTTOM:
                return -135f;
            case HandCursorDirectionType.TOP:
                return 90f;
            case HandCursorDirectionType.BOTTOM:
                return -90f;
        }
        return 0f;
    }
}
