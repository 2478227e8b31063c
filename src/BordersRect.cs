/// <summary>
/// The borders of a sequence of items.
/// </summary>
public struct BordersRect
{
}
