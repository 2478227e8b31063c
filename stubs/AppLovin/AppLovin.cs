// Stand-in for the AppLovin Unity SDK: no ad unless a test gives one; events go to the listener object by SendMessage.
using SdkStandIns;
using UnityEngine;

public static class AppLovin
{
    static string listener;

    /// <summary>Test hook: whether loads find an interstitial / a rewarded video, and whether a shown video is watched to the end.</summary>
    public static bool HasInterstitial, HasRewarded, RewardCompleted;

    public static void SetUnityAdListener(string gameObjectName) { listener = gameObjectName; }
    public static void SetSdkKey(string key) { }
    public static void SetVerboseLoggingOn(string on) { }
    public static void InitializeSdk() { }

    public static void PreloadInterstitial() { send(HasInterstitial ? "LOADEDINTER" : "LOADINTERFAILED"); }
    public static void ShowInterstitial() { send("DISPLAYEDINTER", "HIDDENINTER"); }
    public static void LoadRewardedInterstitial() { send(HasRewarded ? "LOADEDREWARDED" : "LOADREWARDEDFAILED"); }

    public static void ShowRewardedInterstitial()
    {
        if (RewardCompleted) send("DISPLAYEDREWARDED", "HIDDENREWARDED");
        else send("DISPLAYEDREWARDED", "USERDECLINED", "HIDDENREWARDED");
    }

    static void send(params string[] events)
    {
        var answers = new System.Action[events.Length];
        for (int i = 0; i < events.Length; i++)
        {
            var ev = events[i];
            answers[i] = () => GameObject.Find(listener)?.SendMessage("onAppLovinEventReceived", ev);
        }
        Later.Run(answers);
    }
}
