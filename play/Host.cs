using System;
using System.Collections.Generic;
using System.Linq;
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Unity's part, for the console and the tests: start the game on a save file, step frames, tap a
/// button by name and read what the screen shows.
/// </summary>
public static class Host
{
    public const float Frame = 1f / 60;

    /// <summary>Empties the world, opens the save file, brings up the services' scene for a frame, then loads scene "main" and runs one frame.</summary>
    public static void Start(string saveFile)
    {
        World.Clear();
        ObscuredPrefs.FilePath = saveFile;
        World.RegisterScene("services", MainScene.BuildServices);
        World.RegisterScene("main", MainScene.Build);
        World.Load("services");
        World.Step(Frame);
        World.Load("main");
        World.Step(Frame);
    }

    public static string PathOf(GameObject go)
    {
        return go.transform.parent == null ? go.name : PathOf(go.transform.parent.gameObject) + "/" + go.name;
    }

    /// <summary>True when the object's path is name or ends with "/" + name.</summary>
    public static bool Named(GameObject go, string name)
    {
        var path = PathOf(go);
        return path == name || path.EndsWith("/" + name);
    }

    /// <summary>Runs the button's listeners when it is on screen and can be tapped, else says why not.</summary>
    public static string Tap(string name)
    {
        var buttons = UnityEngine.Object.FindObjectsOfType<Button>(true).Where(b => Named(b.gameObject, name)).ToList();
        if (buttons.Count > 1 && buttons.Any(b => b.gameObject.activeInHierarchy)) buttons = buttons.Where(b => b.gameObject.activeInHierarchy).ToList();
        if (buttons.Count == 0) return "no button named " + name;
        if (buttons.Count > 1) return "which one? " + string.Join(", ", buttons.Select(b => PathOf(b.gameObject)));
        var button = buttons[0];
        if (!button.gameObject.activeInHierarchy) return PathOf(button.gameObject) + " is not on screen";
        if (!button.interactable) return PathOf(button.gameObject) + " can't be tapped now";
        button.onClick.Invoke();
        return "tapped " + PathOf(button.gameObject);
    }

    /// <summary>Every active Text with its text and every active Button, under the objects named so or everywhere.</summary>
    public static IEnumerable<string> Show(string name = null)
    {
        var roots = UnityEngine.Object.FindObjectsOfType<Transform>(false).Where(t => name == null ? t.parent == null : Named(t.gameObject, name));
        foreach (var root in roots)
            foreach (var line in Lines(root)) yield return line;
    }

    static IEnumerable<string> Lines(Transform t)
    {
        var text = t.GetComponent<Text>();
        if (text != null) yield return PathOf(t.gameObject) + ": \"" + text.text + "\"";
        var button = t.GetComponent<Button>();
        if (button != null) yield return "[" + (button.interactable ? "tap" : "---") + "] " + PathOf(t.gameObject);
        for (int i = 0; i < t.childCount; i++)
            if (t.GetChild(i).gameObject.activeSelf)
                foreach (var line in Lines(t.GetChild(i))) yield return line;
    }
}
