// Stand-in for the Vungle Unity SDK: no ad unless a test gives one; a played ad raises its finish event.
using System;
using SdkStandIns;

public class AdFinishedEventArgs : EventArgs
{
    public bool IsCompletedView;
    public double TimeWatched, TotalDuration;
}

public static class Vungle
{
    static bool hasAd;

    /// <summary>Test hook: whether an ad is available (a change is announced by adPlayableEvent), and whether a
    /// played ad is watched to the end.</summary>
    public static bool HasAd
    {
        get { return hasAd; }
        set { if (hasAd != value) { hasAd = value; Later.Run(() => adPlayableEvent?.Invoke(value)); } }
    }
    public static bool AdCompleted;

    public static event Action<AdFinishedEventArgs> onAdFinishedEvent;
    public static event Action<bool> adPlayableEvent;

    public static void init(string androidAppId, string iosAppId)
    {
        Later.Run(() => adPlayableEvent?.Invoke(HasAd));
    }

    public static bool isAdvertAvailable() { return HasAd; }

    public static void setSoundEnabled(bool enabled) { }

    public static void playAd()
    {
        if (!HasAd) return;
        bool completed = AdCompleted;
        Later.Run(() => { }, () => onAdFinishedEvent?.Invoke(new AdFinishedEventArgs
            { IsCompletedView = completed, TotalDuration = 30, TimeWatched = completed ? 30 : 5 }));
    }
}
