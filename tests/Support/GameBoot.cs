// Test support: the game booted once for the whole run through the start (Host), on the Unity stand-in, with the
// game-server stand-in on 127.0.0.1 over the tests' own server files; the game's log collected.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using UnityEngine;
using UnityEngine.Internal;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public static class GameBoot
{
    public static readonly List<string> Log = new List<string>();
    public static GameBackend.GameServer Server { get; private set; }
    public static string[] BootLog { get; private set; }

    static GameBoot()
    {
        Application.logMessageReceived += (text, stackTrace, type) =>
        {
            lock (Log)
            {
                Log.Add(type + ": " + text + (type == LogType.Exception ? "\n" + stackTrace : ""));
            }
        };
        Application.persistentDataPath = Directory.CreateTempSubdirectory("creeps-tests").FullName;
        Server = Host.StartServer(Path.Combine(AppContext.BaseDirectory, "Data", "Server"));
        Host.LoadStartScreen();
        Frames(120);
        BootLog = Log.ToArray();
    }

    /// <summary>
    /// Boots the game once for the run: the start scene's objects awake, then a few frames. Called before any test's
    /// code runs, so that no test makes the game's singletons before the boot does.
    /// </summary>
    [ModuleInitializer]
    public static void Ensure()
    {
    }

    public static void Frames(int count, float deltaTime = 1f / 60f)
    {
        for (var i = 0; i < count; i++)
        {
            Engine.Step(deltaTime);
        }
    }

    /// <summary>
    /// The exceptions logged since the given log position.
    /// </summary>
    public static string[] ExceptionsSince(int position)
    {
        lock (Log)
        {
            return Log.Skip(position).Where(line => line.StartsWith("Exception")).ToArray();
        }
    }
}
