// The engine's part, as a player meets it: the first scene loads, frames run, and taps, presses and
// releases reach the buttons. What changes shows through Look and the lines printed.
using System;
using System.Linq;
using System.Text;
using UnityEngine;

public static class Game
{
    public const float Frame = 1f / 30;

    /// <summary>Prints scene changes and log lines as they happen.</summary>
    public static Action<string> Output = Console.WriteLine;

    static string shown;

    /// <summary>Loads the first scene; PlayerPrefs come from the given folder.</summary>
    public static void Start(string prefsFolder)
    {
        PlayerPrefs.Folder = prefsFolder;
        Scenes.Register();
        Engine.LoadScene(Scenes.First);
        Changed();
    }

    public static void Wait(float seconds)
    {
        for (float t = 0; t < seconds - Frame / 2; t += Frame)
        {
            Engine.Step(Frame);
            Changed();
        }
    }

    public static bool Tap(string name) => Button(name, b => b.Click());
    public static bool Press(string name) => Button(name, b => b.Press());
    public static bool Release(string name) => Button(name, b => b.Release());

    static bool Button(string name, Action<tk2dUIItem> act)
    {
        tk2dUIItem item = GameObject.Find(name)?.GetComponent<tk2dUIItem>();
        if (item == null) return false;
        act(item);
        return true;
    }

    static void Changed()
    {
        if (Engine.SceneName == shown) return;
        shown = Engine.SceneName;
        Output("scene " + shown);
    }

    /// <summary>How much of a clipped bar shows: the part of [x, x + width] inside [0, 1].</summary>
    public static float Fill(tk2dClippedSprite bar) =>
        Math.Clamp(Math.Min(1, bar.ClipRect.x + bar.ClipRect.width) - Math.Max(0, bar.ClipRect.x), 0, 1);

    /// <summary>The scene, its active buttons (locked ones marked), text meshes and bars.</summary>
    public static string Look()
    {
        var text = new StringBuilder("scene " + Engine.SceneName + "\nbuttons:");
        foreach (tk2dUIItem button in UnityEngine.Object.FindObjectsOfType<tk2dUIItem>())
            text.Append(" " + button.gameObject.name + (button.GetComponent<Collider>()?.enabled == false ? " (locked)" : ""));
        text.Append("\ntexts:");
        foreach (tk2dTextMesh mesh in UnityEngine.Object.FindObjectsOfType<tk2dTextMesh>())
            text.Append(" " + mesh.gameObject.name + "=" + mesh.text);
        text.Append("\nbars:");
        foreach (tk2dClippedSprite bar in UnityEngine.Object.FindObjectsOfType<tk2dClippedSprite>())
            text.Append(" " + bar.gameObject.name + "=" + Math.Round(Fill(bar) * 100) + "%");
        return text.ToString();
    }
}
