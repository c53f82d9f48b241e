using System;
using System.IO;
using SA.CrossPlatform.InApp;
using UnityEngine;

/// <summary>Starts scene "main" as play/ builds it, on a fresh save file, and plays it.</summary>
public static class Game
{
    public static string SaveFile;

    public static void Start()
    {
        SaveFile = Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid() + ".json");
        UM_InAppService.Client.ForgetPayments();
        UnityEngine.Random.InitState(1);
        Host.Start(SaveFile);
    }

    /// <summary>Quits and starts again on the same save.</summary>
    public static void Restart() { Host.Start(SaveFile); }

    public static void Tap(string name)
    {
        var result = Host.Tap(name);
        Xunit.Assert.StartsWith("tapped", result);
        World.Step(Host.Frame);
    }

    public static string Text(string name) { return Host.TextOf(name); }

    public static void Wait(float seconds) { World.Run(seconds); }
}
