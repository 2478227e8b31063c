using ArgoFramework;
using System.Collections.Generic;
using System;
using UnityEngine;
using System.IO;

public class TextManager : MonoBehaviour
{
    private const string pathTemplate = "Localizations/{0}/{1}";
    private const string commentMark = "--";
    private static TextManager instance;

    private Dictionary<string, Dictionary<int, string>> localization;

    private string[] fileNames;

    private TextManager()
    {
    }

    /// <summary>
    /// Starts as Undefined so that the first assignment of a real language triggers a load;
    /// assigning the current language again does nothing.
    /// </summary>
    private static ArgoLanguage language = ArgoLanguage.Undefined;

    public static TextManager Instance
    {
        get
        {
            if (instance == null)
            {
                // With no existing instance, a new GameObject carrying the component is created on
                // first access.
                var go = new GameObject("Default TextManager");
                instance = go.AddComponent(typeof(TextManager)) as TextManager;
            }
            return instance;
        }
    }

    public static ArgoLanguage Language
    {
        get
        {
            return language;
        }
        set
        {
            if (language != value)
            {
                language = value;
                Instance.LoadAll();
                DeclensionManager.Instance.LoadAll();
            }
        }
    }

    private string GetFilePath(string fileName)
    {
        // Example: language Rus and file "table1" give "Localizations/rus/table1".
        return string.Format(pathTemplate, language.ToString().ToLower(), fileName);
    }

    private void InitializeAndClear(string[] fileNames)
    {
        DebugController.Log("Initialize textmanager: fileNames is null == " + (null == fileNames));

        // A fresh dictionary is built on every load, so files dropped from the list are forgotten;
        // duplicate names in the array share one dictionary. A null array is logged first and then
        // throws at Length.
        localization = new Dictionary<string, Dictionary<int, string>>();
        for (int i = 0; i < fileNames.Length; ++i)
        {
            if (localization.ContainsKey(fileNames[i]))
            {
                localization[fileNames[i]].Clear();
            }
            else
            {
                localization[fileNames[i]] = new Dictionary<int, string>();
            }
        }
    }

    public static TextManager GetInstance()
    {
        return Instance;
    }

    public void SetLocalizationFiles(string[] localizationFiles)
    {
        fileNames = localizationFiles;
    }

    public void LoadAll()
    {
        InitializeAndClear(fileNames);

        foreach (var locFile in localization)
        {
            // A missing asset is null, so LoadKeysFromAsset throws on its text; the exception is
            // logged and rethrown, and later files are not loaded.
            TextAsset textAsset = LoadTextAsset(locFile.Key);
            LoadKeysFromAsset(textAsset, locFile.Key);
        }
    }

    public TextAsset LoadTextAsset(string fileName)
    {
        TextAsset textAsset = (TextAsset)Resources.Load(GetFilePath(fileName), typeof(TextAsset));
        if (textAsset == null)
        {
            Debug.Log(GetFilePath(fileName) + " file not found.");
            DebugController.Log(GetFilePath(fileName) + " " + fileName + " file not found.");
        }
        return textAsset;
    }

    public string GetText(string file, int key)
    {
        return GetText(file, key, true);
    }

    public string GetText(string file, int key, bool showMissingKeyErrors)
    {
        // Lookup order: exact id, then the table1-3 neighbour fallback, then the file's -1 default
        // entry.
        if (localization.ContainsKey(file) && localization[file].ContainsKey(key))
        {
            return localization[file][key];
        }
        else if ((file == "table1" || file == "table2" || file == "table3") && localization.ContainsKey(file) && localization[file].ContainsKey(key < 1 ? 1 : key - 1))
        {
            DebugController.LogWarning("File : " + file + ", Loc key is : " + key);
            if ((key - 1) < 0)
            {
                key = 2;
            }
            return localization[file][key - 1];
        }
        else if (localization.ContainsKey(file) && localization[file].ContainsKey(-1))
        {
            // An entry with id -1 acts as the file's default text for any missing id.
            return localization[file][-1];
        }
        else
        {
            // Errors are logged only when no fallback applied; a missing id in a known file is
            // reported only when showMissingKeyErrors is true.
            if (!localization.ContainsKey(file))
            {
                DebugController.LogError("Localization invalid file - " + file);
            }
            else if (!localization[file].ContainsKey(key))
            {
                if (showMissingKeyErrors)
                    DebugController.LogError(String.Format("Localization invalid key - {0} in file - {1}", key, file));
            }

            return string.Empty;
        }
    }

    private void LoadKeysFromAsset(TextAsset textAsset, string key)
    {
        StringReader textReader;
        try {
            textReader = new StringReader(textAsset.text);
        }
        catch (Exception aExc) {
            ArgoFramework.DebugController.LogError(string.Format("Exception! TextManager.LoadKeysFromAsset(textAsset = {0}, key={1})", textAsset, key));
            throw aExc;
        }
        
        int index = 0;

        try
        {
            while (textReader.Peek() != -1)
            {
                string line = textReader.ReadLine();
                index++;
                // index counts every line, blanks and comments included, so the error message
                // points at the real file line.
                if (!string.IsNullOrEmpty(line) && !line.StartsWith(commentMark))
                {
                    string[] words = line.TrimEnd('~').Split('\t');
                    // First occurrence of an id wins; later duplicates are ignored.
                    if (!localization[key].ContainsKey(Convert.ToInt32(words[0])))
                    {
                        localization[key].Add(Convert.ToInt32(words[0]), words[1].Replace("\\n", "\n"));
                    }
                }
            }
        }
        catch (Exception ex)
        {
            // A malformed line, such as a non-numeric id or one with no tab, stops the load of
            // this file there; entries read before it are kept.
            DebugController.LogError("Failed to load " + key + " at line " + index + "\n Exception text: " + ex.Message);
        }
        finally
        {
            textReader.Close();
        }
    }

    /// <summary>
    /// Scans keys in the dictionary's enumeration order, taking the last key below the target and
    /// the first at or above it, with defaults 0 and 101; ties go to the lower key. With keys 10,
    /// 20 and 30 enumerated in that order, target 24 gives 20 and 30, and 4 &lt;= 6 returns 20.
    /// </summary>
    private int GetNearestKey(string file, int key)
    {
        int keyLess = 0;
        int keyMore = 101;

        foreach (int _key in localization[file].Keys)
        {
            if (_key < key)
            {
                keyLess = _key;
            }
            else
            {
                keyMore = _key;
                break;
            }
        }

        return ((key - keyLess) <= (keyMore - key)) ? keyLess : keyMore;
    }
}
