/// <summary>
/// Depth alignment is either None (-1) or Fixed (0).
/// </summary>
public enum DepthAlignType
{
    None = -1,
    Fixed =  0
}
