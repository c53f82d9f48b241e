using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Helpers that stand in for the Unity editor when the scene is built: objects, the plain UI children
/// a script's inspector fields point at, and button listeners.
/// </summary>
public static class SceneParts
{
    public static GameObject Go(string name, object parent = null, bool active = true)
    {
        var go = new GameObject(name);
        if (parent != null) go.transform.parent = Of(parent).transform;
        if (!active) go.SetActive(false);
        return go;
    }

    /// <summary>An object holding the script, with one child per plain UI field the script leaves empty.</summary>
    public static T Script<T>(string name, object parent = null, bool active = true, Action<T> preset = null) where T : Component, new()
    {
        return Fill(Go(name, parent, active).AddComponent<T>(), preset);
    }

    /// <summary>Sets the preset references first, then makes one child per plain UI field still empty.</summary>
    public static T Fill<T>(T script, Action<T> preset = null) where T : Component
    {
        preset?.Invoke(script);
        foreach (var f in typeof(T).GetFields(BindingFlags.Public | BindingFlags.Instance))
            if (f.GetValue(script) == null)
            {
                var part = Part(f.FieldType, f.Name, script);
                if (part != null) f.SetValue(script, part);
            }
        return script;
    }

    static object Part(Type type, string name, object parent)
    {
        if (type == typeof(GameObject)) return Go(name, parent);
        if (type == typeof(RectTransform)) return Go(name, parent).AddComponent<Image>().transform;
        if (type == typeof(Button)) return Button(name, parent);
        if (type == typeof(Text) || type == typeof(Image) || type == typeof(ParticleSystem) || type == typeof(AudioSource))
            return Go(name, parent).AddComponent(type);
        return null;
    }

    /// <summary>n parts named name_0 .. name_(n-1).</summary>
    public static T[] Many<T>(string name, object parent, int n)
    {
        return Enumerable.Range(0, n).Select(i => (T)Part(typeof(T), name + "_" + i, parent)).ToArray();
    }

    public static Button Button(string name, object parent, Action onClick = null)
    {
        var button = ButtonOn(Go(name, parent));
        if (onClick != null) button.onClick.AddListener(onClick);
        return button;
    }

    /// <summary>Makes the object a button (if it is not one) and adds the listener.</summary>
    public static void OnClick(object target, Action onClick)
    {
        ButtonOn(Of(target)).onClick.AddListener(onClick);
    }

    /// <summary>The object's button, made with an Image as its graphic when it has none.</summary>
    static Button ButtonOn(GameObject go)
    {
        var button = go.GetComponent<Button>();
        if (button != null) return button;
        var image = go.GetComponent<Image>() ?? go.AddComponent<Image>();
        button = go.AddComponent<Button>();
        button.targetGraphic = image;
        return button;
    }

    /// <summary>Moves the parts under the parent (popups hold their texts and buttons).</summary>
    public static void Move(object parent, params object[] parts)
    {
        foreach (var p in parts) Of(p).transform.parent = Of(parent).transform;
    }

    public static void Hide(params object[] parts)
    {
        foreach (var p in parts) Of(p).SetActive(false);
    }

    static GameObject Of(object part)
    {
        return part as GameObject ?? ((Component)part).gameObject;
    }

    /// <summary>Moves the script's children into a group of its name in the panel, but those whose names start with a kept prefix.</summary>
    public static void MoveChildren(Component script, GameObject panel, params string[] keep)
    {
        var group = Go(script.name, panel.transform);
        foreach (var child in Enumerable.Range(0, script.transform.childCount).Select(script.transform.GetChild).ToList())
            if (!keep.Any(k => child.name.StartsWith(k))) child.parent = group.transform;
    }
}
