// Stand-in for Stan's iOS Native share sheet and App Store rating page: keeps what is shared and opened for tests to read.
using System.Collections.Generic;
using UnityEngine;

public class IOSSocialManager
{
    static IOSSocialManager instance;

    public static IOSSocialManager Instance { get { return instance ??= new IOSSocialManager(); } }

    /// <summary>Test hook: each share asked for (text, image or null).</summary>
    public readonly List<(string Text, Texture2D Image)> Shared = new List<(string, Texture2D)>();

    public void ShareMedia(string text, Texture2D texture) { Shared.Add((text, texture)); }
}

public static class IOSNativeUtility
{
    /// <summary>Test hook: the App Store ids whose rating page was opened.</summary>
    public static readonly List<string> OpenedRatingPages = new List<string>();

    public static void RedirectToAppStoreRatingPage(string appleId) { OpenedRatingPages.Add(appleId); }
}
