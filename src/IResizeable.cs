/// <summary>
/// Sizeable object whose width and height can also be set.
/// </summary>
public interface IResizeable : ISizeable
{
    void SetWidth(int width);

    void SetHeigth(int heigth);
}
