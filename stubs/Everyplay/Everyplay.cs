// Stand-in for the Everyplay SDK (records gameplay videos and replays them): this device has no recording support.
using EveryplayUsage;

public static class Everyplay
{
    // Raised when recording becomes possible or impossible; recording never becomes possible here.
    public static event ReadyForRecordingDelegate ReadyForRecording;

    public static bool IsRecordingSupported() { return false; }
    public static bool IsReadyForRecording() { return false; }
    public static bool IsRecording() { return false; }
    public static bool IsPaused() { return false; }
    public static void StartRecording() { }
    public static void StopRecording() { }
    public static void PauseRecording() { }
    public static void ResumeRecording() { }
    public static void PlayLastRecording() { }
}

namespace EveryplayUsage
{
    public delegate void ReadyForRecordingDelegate(bool enabled);
}
