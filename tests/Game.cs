using System;
using System.IO;
using System.Linq;
using CodeStage.AntiCheat.ObscuredTypes;
using SA.CrossPlatform.InApp;
using UnityEngine;
using Xunit;

/// <summary>Starts scene "main" as play/ builds it, on a fresh save file, and plays it as a player does.</summary>
public static class Game
{
    public static string SaveFile;
    public static StringWriter Log;

    /// <summary>A fresh save holding only the given keys (int, bool or string values).</summary>
    public static void Start(params (string key, object value)[] save)
    {
        SaveFile = Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid() + ".json");
        ObscuredPrefs.FilePath = SaveFile;
        foreach (var (key, value) in save)
        {
            if (value is int i) ObscuredPrefs.SetInt(key, i);
            else if (value is bool b) ObscuredPrefs.SetBool(key, b);
            else ObscuredPrefs.SetString(key, (string)value);
        }
        UM_InAppService.Client.ForgetPayments();
        UnityEngine.Random.InitState(1);
        Restart();
    }

    /// <summary>Quits and starts again on the same save.</summary>
    public static void Restart()
    {
        Log = new StringWriter();
        Console.SetOut(Log);
        Host.Start(SaveFile);
    }

    public static GameDataManager Data { get { return GameDataManager.Instance; } }

    /// <summary>Taps the button (it must be on screen and tappable), then runs a frame.</summary>
    public static void Tap(string name)
    {
        Assert.StartsWith("tapped", Host.Tap(name));
        World.Step(Host.Frame);
    }

    /// <summary>The text of the first active Text whose path ends with name (null when there is none).</summary>
    public static string Text(string name)
    {
        return UnityEngine.Object.FindObjectsOfType<UnityEngine.UI.Text>(false).FirstOrDefault(t => Host.Named(t.gameObject, name))?.text;
    }

    public static void Wait(float seconds) { World.Run(seconds); }

    public static GameObject Object(string name)
    {
        return UnityEngine.Object.FindObjectsOfType<Transform>(true).Select(t => t.gameObject)
            .Single(g => Host.Named(g, name));
    }

    public static bool Shown(string name) { return Object(name).activeInHierarchy; }

    public static bool Logged(string line) { return Log.ToString().Contains(line); }

    /// <summary>Coins earned elsewhere: set and redrawn as the game redraws them.</summary>
    public static void GiveCoins(long coins)
    {
        Data.big_coin = coins;
        InGameUIManager.Instance.CoinUpdatedCuzUsed();
    }

    public static void GiveJam(int jam)
    {
        Data.i_jam = jam;
        InGameUIManager.Instance.JamUpdatedCuzUsed();
    }

    /// <summary>Seeds Random so that its next float draw is (or is not) a critical, at or below 0.1.</summary>
    public static void NextDraw(bool critical)
    {
        for (int seed = 0; ; seed++)
        {
            UnityEngine.Random.InitState(seed);
            if (UnityEngine.Random.Range(0f, 1f) <= 0.1f == critical) { UnityEngine.Random.InitState(seed); return; }
        }
    }

    /// <summary>An enemy too strong to die from the hits a test deals.</summary>
    public static void ToughEnemy()
    {
        EnemyManager.Instance.i_enemyFullHP = EnemyManager.Instance.i_enemyHP = 10000000;
    }
}
