/// <summary>
/// Booster kinds: Defence is 0, BombDefence is 1 and Undefined is set apart at 1000.
/// </summary>
public enum BoosterType
{
    Defence,
    BombDefence,
    Undefined = 1000
}
