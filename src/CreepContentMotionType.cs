/// <summary>
/// Four motion directions numbered 0 to 3: up, down, left and right.
/// </summary>
public enum CreepContentMotionType
{
    Up = 0,
    Down = 1,
    ToLeft = 2,
    ToRight = 3
}
