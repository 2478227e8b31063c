// Stand-in for Stan's Android Native share intent and rating page: keeps what is shared and opened for tests to read.
using System.Collections.Generic;
using UnityEngine;

public static class AndroidSocialGate
{
    /// <summary>Test hook: each share asked for (caption, message, image or null).</summary>
    public static readonly List<(string Caption, string Message, Texture2D Image)> Shared = new List<(string, string, Texture2D)>();

    public static void StartShareIntent(string caption, string message, Texture2D texture, string packageNamePattern)
    {
        Shared.Add((caption, message, texture));
    }

    public static void StartShareIntent(string caption, string message, string packageNamePattern)
    {
        Shared.Add((caption, message, null));
    }
}

public static class AndroidNativeUtility
{
    /// <summary>Test hook: the rating pages opened.</summary>
    public static readonly List<string> OpenedRatingPages = new List<string>();

    public static void OpenAppRatingPage(string url) { OpenedRatingPages.Add(url); }
}
