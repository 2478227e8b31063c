// The start: does Unity's part for the game's first scene (" StartScreen") and no more. It sets up the engine
// stand-in, starts the game-server stand-in on this machine and points the game at it, creates the scene's boot
// objects with the fields the scene gives them, runs the frame loop and prints the game's log.
using System;
using System.IO;
using UnityEngine;
using UnityEngine.Internal;

public static class Host
{
    private static int Main(string[] args)
    {
        var frames = args.Length > 0 ? int.Parse(args[0]) : 300;
        var exceptions = 0;
        Application.logMessageReceived += (text, stackTrace, type) =>
        {
            if (type == LogType.Exception) exceptions++;
        };
        Application.persistentDataPath = Path.Combine(Path.GetTempPath(), "creeps-host");
        using var server = StartServer(Path.Combine(AppContext.BaseDirectory, "ServerFiles"));
        LoadStartScreen();
        for (var i = 0; i < frames; i++)
        {
            Engine.Step(1f / 60f);
        }
        Console.WriteLine("Ran " + frames + " frames, " + exceptions + " exceptions.");
        return exceptions == 0 ? 0 : 1;
    }

    /// <summary>
    /// Starts the game-server stand-in on a free port of 127.0.0.1 over the given folder and points the game's backend
    /// and its time server at it.
    /// </summary>
    public static GameBackend.GameServer StartServer(string folder)
    {
        var server = new GameBackend.GameServer(folder, 0).Start();
        Environment.SetEnvironmentVariable(AzureCommon.AzureHelper.SERVER_URL_VARIABLE, server.Url);
        Environment.SetEnvironmentVariable(Assets.ArgoFramework.Scripts.Core.TimeUtils.WebTime.SERVER_URL_VARIABLE, server.Url);
        return server;
    }

    /// <summary>
    /// The scene " StartScreen" as the engine loads it: the device's screen, then its boot object with the fields
    /// the scene file gives it, awoken once all are set.
    /// </summary>
    public static GameObject LoadStartScreen()
    {
        Application.platform = RuntimePlatform.Android;
        Screen.SetResolution(640, 1136, true);
        var scene = new GameObject(" StartScreen");
        scene.SetActive(false);
        var sounds = scene.AddComponent<CreepsUISoundContextProvider>();
        foreach (var field in typeof(CreepsUISoundContextProvider).GetFields())
        {
            field.SetValue(sounds, Resources.Load<AudioClip>("Audio/UI/" + field.Name));
        }
        var bootstrap = scene.AddComponent<CreepsBootstrapController>();
        bootstrap.AudioContextProvider = sounds;
        bootstrap.LogLevel = LogType.Log;
        scene.AddComponent<StartScreenSceneController>();
        scene.SetActive(true);
        return scene;
    }
}
