/*
 * Turns the engine's pause and quit callbacks and the Escape key into three C# events on a
 * singleton, and raises a resume event only after a long pause.
 */
using Assets.ArgoFramework.Scripts.Core.Singletons;
using System;
using UnityEngine;
using ArgoFramework;

public class ArgoApp : Singleton<ArgoApp>
{
    private DateTime lastPauseTime = DateTime.MinValue;
    private readonly TimeSpan minResumeTime = TimeSpan.FromHours(1);

    public event Action<bool> ApplicationPause;
    public event Action ApplicationQuit;
    public event Action ApplicationResume;

    protected override void Init(GameObject root)
    {
    }

    private void OnApplicationPause(bool pause)
    {
        RaiseApplicationPause(pause);

        // Only a real pause stamps the time. Unpausing raises ApplicationResume when a stamp
        // exists and more than one hour has passed: 61 minutes raises it, 59 does not.
        if (pause)
        {
            lastPauseTime = DateTime.UtcNow;
        }
        else if (lastPauseTime > DateTime.MinValue && (DateTime.UtcNow - lastPauseTime) > minResumeTime)
        {
            RaiseApplicationResume();
        }
    }

    private void OnApplicationQuit()
    {
        // Listeners get a pause before the quit.
        RaiseApplicationPause(true);
        RaiseApplicationQuit();
    }

    private void Update()
    {
        // Escape only raises the pause event and sets no pause time.
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            RaiseApplicationPause(true);
        }
    }

    private void RaiseApplicationPause(bool pause)
    {
        DebugController.Log("OnApplicationPause " + pause);
        if (ApplicationPause != null)
        {
            ApplicationPause(pause);
        }
    }

    private void RaiseApplicationQuit()
    {
        DebugController.Log("OnApplicationQuit");
        if (ApplicationQuit != null)
        {
            ApplicationQuit();
        }
    }

    private void RaiseApplicationResume()
    {
        DebugController.Log("Application Resume");
        if (ApplicationResume != null)
        {
            ApplicationResume();
        }
    }
}
