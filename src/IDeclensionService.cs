/// <summary>
/// Returns text for a number with a declension applied, either the default form or a given format.
/// </summary>
public interface IDeclensionService {

    string ApplyDefaultDeclension(int number, Declension declension);
    string ApplyDeclensionByFormat(int number, string format, Declension declension);
}
