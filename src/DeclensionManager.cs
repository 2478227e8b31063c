/*
 * Loads noun case forms from a semicolon-separated localization file and picks the form that
 * agrees with a number. Declension holds six cases in singular and plural. DeclensionManager is a
 * lazily created singleton that fills a dictionary, keyed by upper-cased word key, from
 * TextManager's "declension" asset. It forwards form selection to a per-language service chosen by
 * TextManager.Language. DefaultDeclensionService uses a plain singular/plural split, while
 * RuDeclensionService applies Russian count agreement based on the last one or two digits.
 */
using ArgoFramework;
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

public class Declension
{
    public string NominativeSingular;
    public string GenitiveSingular;
    public string DativeSingular;
    public string AccusativeSingular;
    public string InstrumentalSingular;
    public string PrepositionalSingular;

    public string NominativePlural;
    public string GenitivePlural;
    public string DativePlural;
    public string AccusativePlural;
    public string InstrumentalPlural;
    public string PrepositionalPlural;

    /// <summary>
    /// Case codes are the three-letter strings used throughout this file; an unknown code returns
    /// NominativeSingular whatever isPlural is.
    /// </summary>
    public string GetForm(string caseFormat, bool isPlural)
    {
        switch (caseFormat)
        {
            case "NOM":
                return isPlural ? NominativePlural : NominativeSingular;
            case "GEN":
                return isPlural ? GenitivePlural : GenitiveSingular;
            case "DAT":
                return isPlural ? DativePlural : DativeSingular;
            case "ACC":
                return isPlural ? AccusativePlural : AccusativeSingular;
            case "INS":
                return isPlural ? InstrumentalPlural : InstrumentalSingular;
            case "PRE":
                return isPlural ? PrepositionalPlural : PrepositionalSingular;
        }

        return NominativeSingular;
    }
}

public class DeclensionManager : IDeclensionService
{
    private const string FileName = "declension";
    private const char Delimiter = ';';
    private static DeclensionManager instance;

    /// <summary>
    /// Holds only Rus and Eng services; the Apply methods index this with TextManager.Language, so
    /// any other language, including Undefined, throws KeyNotFoundException.
    /// </summary>
    private readonly Dictionary<ArgoLanguage, IDeclensionService> services;
    private readonly Dictionary<string, Declension> declensionList;

    public DeclensionManager()
    {
        services = new Dictionary<ArgoLanguage, IDeclensionService>
                                   {
                                       { ArgoLanguage.Rus, new RuDeclensionService() },
                                       { ArgoLanguage.Eng, new DefaultDeclensionService() }
                                   };
        declensionList = new Dictionary<string, Declension>();
    }

    public static DeclensionManager Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new DeclensionManager();
            }
            return instance;
        }
    }

    /// <summary>
    /// Logs and returns null when the key is absent. LoadAll stores keys upper-cased, so the key is
    /// upper-cased here too.
    /// </summary>
    public Declension GetDeclension(string key)
    {
        Declension result;

        // A null key throws at ToUpper before the lookup.
        if (!declensionList.TryGetValue(key.ToUpper(), out result))
        {
            DebugController.LogError("Can't find declension for " + key);
            return null;
        }

        return result;
    }

    public string ApplyDefaultDeclension(int number, Declension declension)
    {
        return services[TextManager.Language].ApplyDefaultDeclension(number, declension);
    }

    public string ApplyDeclensionByFormat(int number, string format, Declension declension)
    {
        return services[TextManager.Language].ApplyDeclensionByFormat(number, format, declension);
    }

    public void LoadAll()
    {
        TextAsset textAsset = TextManager.Instance.LoadTextAsset(FileName);

        // Cleared before the file checks, so a missing or empty file leaves no entries from the
        // previous language.
        declensionList.Clear();

        if (null == textAsset || string.IsNullOrEmpty(textAsset.text))
        {
            return;
        }

        var reader = new StringReader(textAsset.text);

        var line = 0;

        while (reader.Peek() != -1)
        {
            line++;

            // Пропускаем строку с описанием колонок
            if (line == 1)
            {
                reader.ReadLine();
                continue;
            }

            var lineText = reader.ReadLine();
            // Blank lines are skipped but still counted, so line numbers in error messages match
            // the file.
            if (string.IsNullOrEmpty(lineText))
            {
                continue;
            }

            var parts = lineText.Split(Delimiter);
            // Needs the key plus twelve forms, singular cases first and then plural in the same
            // case order; extra columns are ignored.
            if (parts.Length < 13)
            {
                DebugController.LogError("Wrong declension file format at line " + line);
                continue;
            }

            var key = parts[0].ToUpper();
            // First occurrence wins; a later row whose key matches ignoring case is dropped
            // without a message.
            if (!declensionList.ContainsKey(key))
            {
                declensionList.Add(
                    key, new Declension
                             {
                                 NominativeSingular = parts[1],
                                 GenitiveSingular = parts[2],
                                 DativeSingular = parts[3],
                                 AccusativeSingular = parts[4],
                                 InstrumentalSingular = parts[5],
                                 PrepositionalSingular = parts[6],

                                 NominativePlural = parts[7],
                                 GenitivePlural = parts[8],
                                 DativePlural = parts[9],
                                 AccusativePlural = parts[10],
                                 InstrumentalPlural = parts[11],
                                 PrepositionalPlural = parts[12]
                             });
            }
        }

        reader.Close();
    }
}

/// <summary>
/// Used for English: only exactly 1 counts as singular.
/// </summary>
public class DefaultDeclensionService : IDeclensionService
{
    public string ApplyDefaultDeclension(int number, Declension declension)
    {
        // The default form after a count is the nominative of the singular/plural split.
        return ApplyDeclensionByFormat(number, "NOM", declension);
    }

    public string ApplyDeclensionByFormat(int number, string format, Declension declension)
    {
        // Singular only for exactly 1, so 0 takes the plural form ("0 coins").
        var isPlural = number != 1;
        return declension.GetForm(format, isPlural);
    }
}

public class RuDeclensionService : IDeclensionService
{
    /// <summary>
    /// Classifies a count for Russian agreement: 0 for 1, 21, 101 (but not 11, 111); 1 for 2-4,
    /// 22-24, 32 (but not 12-14); 2 for everything else, such as 0, 5-20 and 25. Negative numbers
    /// give negative remainders and so always fall into 2.
    /// </summary>
    private int GetNumberType(int number)
    {
        var ending = number % 10;
        var tenOrUnits = number % 100;
        if (ending == 1 && tenOrUnits != 11)
        {
            return 0; // один
        }

        if (ending == 2 && tenOrUnits != 12 || ending == 3 && tenOrUnits != 13
                                            || ending == 4 && tenOrUnits != 14)
        {
            return 1; // два, три, четыре
        }

        return 2; // множество
    }

    public string ApplyDefaultDeclension(int number, Declension declension)
    {
        return ApplyDeclensionByFormat(number, "NOM", declension);
    }

    public string ApplyDeclensionByFormat(int number, string format, Declension declension)
    {
        // The simple cases use number > 1, so 0 and negatives take singular forms, and 21 takes
        // the plural even though GetNumberType treats it as singular.
        var isPlural = number > 1;

        switch (format)
        {
            // After a count, the nominative becomes genitive singular for class 1 and genitive
            // plural for class 2; e.g. 3 gives GenitiveSingular, 5 gives GenitivePlural and 21
            // gives NominativeSingular.
            case "NOM":
                switch (GetNumberType(number))
                {
                    case 1:
                        return declension.GenitiveSingular;
                    case 2:
                        return declension.GenitivePlural;
                }

                return declension.NominativeSingular;
            case "GEN":
                return isPlural ? declension.GenitivePlural : declension.GenitiveSingular;
            case "DAT":
                return isPlural ? declension.DativePlural : declension.DativeSingular;
            case "ACC":
                // The accusative after a count: 2-4 and 5+ take the same forms as the nominative.
                switch (GetNumberType(number))
                {
                    case 1:
                        return declension.GenitiveSingular;
                    case 2:
                        return declension.GenitivePlural;
                }

                // Class 0 counts such as 1 or 21 keep the accusative singular.
                return declension.AccusativeSingular;
            case "INS":
                return isPlural ? declension.InstrumentalPlural : declension.InstrumentalSingular;
            case "PRE":
                return isPlural ? declension.PrepositionalPlural : declension.PrepositionalSingular;
        }

        // Unknown format codes yield an empty string here, unlike Declension.GetForm, which falls
        // back to the nominative.
        return string.Empty;
    }
}
