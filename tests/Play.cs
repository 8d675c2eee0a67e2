using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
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

    /// <summary>GameManager's fields as a new run of the program starts with them.</summary>
    static readonly (FieldInfo, object)[] NewPlayer = typeof(GameManager).GetFields(BindingFlags.Static | BindingFlags.Public)
        .Select(f => (f, Copy(f.GetValue(null)))).ToArray();

    static object Copy(object value) => value is int[] a ? a.Clone() : value is List<GameObject> ? new List<GameObject>() : value;

    protected Play()
    {
        NewRun();
        Game.Output = Lines.Add;
        Application.logMessageReceived += Collect;
        PlayerPrefs.Folder = Folder;
    }

    /// <summary>The program's state as a new run starts it: no objects, no clock, a new player in memory.</summary>
    protected static void NewRun()
    {
        Engine.Reset();
        foreach (var (field, value) in NewPlayer) field.SetValue(null, Copy(value));
        AudioController.Instance = null;
        InappController.m_StoreController = null;
        UnityEngine.Random.InitState(7);
    }

    void Collect(string text, string stack, LogType type) => Lines.Add(type + " " + text + " " + stack);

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

    /// <summary>
    /// Plays as a user does for up to the given seconds, until done: walks to the nearest enemy,
    /// turns to it (an attack's combo ends first) and taps Attack.
    /// </summary>
    protected static void Fight(float seconds, Func<bool> done)
    {
        bool right = true;
        for (float t = 0; t < seconds && !done(); )
        {
            float step = 0.2f;
            Game.Release("Left");
            Game.Release("Right");
            GameObject foe = GameManager.AllEnemy.Where(e => e).OrderBy(e => Math.Abs(e.transform.position.x - Hero.transform.position.x)).FirstOrDefault();
            float dx = foe == null ? 0 : foe.transform.position.x - Hero.transform.position.x;
            if (foe != null && (dx >= 0) != right)
            {
                right = dx >= 0;
                Game.Press(right ? "Right" : "Left");
                step = 0.45f;
            }
            else if (Math.Abs(dx) > 1) Game.Press(right ? "Right" : "Left");
            else if (foe != null) Tap("Attack");
            Game.Wait(step);
            t += step;
        }
    }

    protected static void WaitFor(Func<bool> done, float seconds)
    {
        for (float t = 0; t < seconds && !done(); t += 0.1f) Game.Wait(0.1f);
        Assert.True(done(), "still waiting after " + seconds + " s");
    }

    protected static GameObject Enemy(int type) =>
        GameManager.AllEnemy.FirstOrDefault(e => e && e.GetComponent<EnemyController>().typeOfEnemy == type);

    protected void NoErrors() { var e = Lines.FirstOrDefault(l => l.StartsWith("Exception")); Assert.True(e == null, e); }

    protected static void Tap(string name) => Assert.True(Game.Tap(name), "no button " + name);

    protected static T Find<T>(string name) where T : class => GameObject.Find(name).GetComponent<T>();
    protected static string Text(string name) => Find<tk2dTextMesh>(name).text;
    protected static bool Locked(string name) => !GameObject.Find(name).GetComponent<Collider>().enabled;
    protected static PlayerController Hero => Find<PlayerController>("Player");
    protected static float Health => Game.Fill(Find<tk2dClippedSprite>("Health"));
    /// <summary>What the save file holds for a key.</summary>
    protected int Saved(string key)
    {
        PlayerPrefs.Folder = Folder;
        return PlayerPrefs.GetInt(key, int.MinValue);
    }

    protected static float Fill(string bar) => Game.Fill(Find<tk2dClippedSprite>(bar));

    protected bool Logged(string part) => Lines.Any(l => l.Contains(part));
}
