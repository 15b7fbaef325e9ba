using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Plays the game through the example's host calls: each test starts a fresh engine with fresh
/// PlayerPrefs and the game's static fields as a new start has them.
/// </summary>
public abstract class Play : IDisposable
{
    static readonly List<(FieldInfo field, object value)> initial = typeof(Constant).Assembly.GetTypes()
        .Where(t => !t.ContainsGenericParameters)
        .SelectMany(t => t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
        .Where(f => !f.IsLiteral && !f.IsInitOnly)
        .Select(f => (f, f.GetValue(null))).ToList();

    protected Play() { Start(); }

    /// <summary>A new start of the app, at the Intro scene.</summary>
    protected static void Start(string prefsFile = null)
    {
        foreach (var (field, value) in initial) field.SetValue(null, value);
        Host.Start(prefsFile);
    }

    protected static List<string> Log { get { return Engine.log; } }
    protected static string Scene { get { return Application.loadedLevelName; } }

    protected static void Frames(int count) { Host.Frames(count); }

    /// <summary>Runs frames until the scene loads; setup runs after its Awakes, before its Starts.</summary>
    protected static void Until(string scene, Action setup = null)
    {
        for (int i = 0; i < 300 && Scene != scene; i++) Engine.Frame();
        Assert.Equal(scene, Scene);
        setup?.Invoke();
        Engine.Frame();
    }

    protected static void ToHome(Action setup = null) { Until("Home", setup); }

    protected static void Click(string name) { Assert.Null(Host.Click(name)); }

    protected static void Run(string command) { Assert.Null(Host.Run(command)); }

    /// <summary>Home, Play, the help prompt dismissed, Tap: the runner is going.</summary>
    protected static void StartRun()
    {
        ToHome();
        Click("Play");
        Frames(1);
        Click("HelpBack");
        Click("Tap");
    }

    protected static void Die()
    {
        Run("touch HURDLE");
        Frames(120);
    }

    protected static Block[] Pool() { return GameController.instance.transform.Cast<Transform>().Select(t => t.GetComponent<Block>()).ToArray(); }

    protected static GameObject Obj(string name) { return Engine.Objects().FirstOrDefault(g => g.name == name); }
    protected static bool Shown(string name) { return Obj(name) != null; }
    protected static string Text(string name) { return Obj(name).GetComponent<Text>().text; }
    protected static string Sprite(string name) { return Obj(name).GetComponent<Image>().sprite.name; }
    protected static string Trigger(string name) { return Obj(name).GetComponent<Animator>().lastTrigger; }
    protected static Rigidbody2D Runner { get { return Host.Runner().GetComponent<Rigidbody2D>(); } }
    protected static int Sounds(string source) { return Log.Count(l => l.StartsWith("sound: " + source)); }

    public void Dispose()
    {
        Assert.DoesNotContain(Log, l => l.StartsWith("error"));
    }
}
