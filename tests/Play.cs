using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test plays a new run of the game from its first scene, as the start does, with its own save
/// folder; the lines it prints and logs are kept.
/// </summary>
public abstract class Play : IDisposable
{
    protected readonly List<string> Lines = new List<string>();
    protected readonly string Folder = Path.Combine(Path.GetTempPath(), "game-tests-" + Guid.NewGuid().ToString("N"));

    protected Play()
    {
        Engine.Reset();
        typeof(GameManager).TypeInitializer.Invoke(null, null);
        AudioController.Instance = null;
        InappController.m_StoreController = null;
        UnityEngine.Random.InitState(7);
        Game.Output = Lines.Add;
        Application.logMessageReceived += Collect;
        PlayerPrefs.Folder = Folder;
    }

    void Collect(string text, string stack, LogType type) => Lines.Add(type + " " + text);

    public void Dispose()
    {
        Application.logMessageReceived -= Collect;
        if (Directory.Exists(Folder)) Directory.Delete(Folder, true);
    }

    /// <summary>Starts from a save that holds these keys.</summary>
    protected void Start(params (string key, int value)[] save)
    {
        foreach (var (key, value) in save) PlayerPrefs.SetInt(key, value);
        PlayerPrefs.Save();
        Game.Start(Folder);
    }

    /// <summary>A save past the tutorial, at a given stage and player level, with a weapon at full upgrade.</summary>
    protected void StartPlayed(int keyStage = 1, int level = 1, int weapon = 0, params (string key, int value)[] more) =>
        Start(new[] { ("Tutorial", 4), ("key_stage", keyStage), ("levelPlayer", level), ("indexVukhi", weapon), ("levelUpgrade" + weapon, 5) }.Concat(more).ToArray());

    protected void ToMap()
    {
        Game.Wait(5);
        Tap("btn-start");
        Game.Wait(0.5f);
        Assert.Equal("SelectMap", Engine.SceneName);
    }

    protected void ToStage(int map, int stage)
    {
        ToMap();
        Tap("btn-select-map-" + map);
        Game.Wait(1.5f);
        Tap("btn-stage-" + stage);
        Game.Wait(6);
        Assert.Equal("Gameplay", Engine.SceneName);
    }

    protected static void Tap(string name) => Assert.True(Game.Tap(name), "no button " + name);

    protected static T Find<T>(string name) where T : class => GameObject.Find(name).GetComponent<T>();
    protected static string Text(string name) => Find<tk2dTextMesh>(name).text;
    protected static bool Locked(string name) => !GameObject.Find(name).GetComponent<Collider>().enabled;
    protected static PlayerController Hero => Find<PlayerController>("Player");
    protected static float Health => Game.Fill(Find<tk2dClippedSprite>("Health"));
    protected bool Logged(string part) => Lines.Any(l => l.Contains(part));
}
