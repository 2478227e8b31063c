/// <summary>
/// Language choice with Undefined at -1, below Eng at 0 and Rus at 1.
/// </summary>
public enum ArgoLanguage
{
    Undefined = -1,
    Eng = 0,
    Rus = 1
}
