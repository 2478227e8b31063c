/// <summary>
/// The borders of a sequence of items.
/// </summary>
public struct BordersRect
{
    public float Left;
    public float Right;
    public float Top;
    public float Bottom;
}
