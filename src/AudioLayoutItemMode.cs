/// <summary>
/// Names two selection modes: Random and RandomWithoutRepeat.
/// </summary>
public enum AudioLayoutItemMode
{ 
    Random,
    RandomWithoutRepeat,
}
