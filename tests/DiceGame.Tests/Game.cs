// Starts the game for a test the way the host does (same scenes, same commands), from a clean
// slate: the engine emptied, the game's static state back to its first values, a seeded Random
// and a prefs file of the test's own.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public static class Game
{
    /// <summary>StaticData's fields as the game starts, taken before any test runs.</summary>
    static readonly Dictionary<FieldInfo, object> firstValues = typeof(StaticData).GetFields(BindingFlags.Public | BindingFlags.Static)
        .ToDictionary(f => f, f => Copy(f.GetValue(null)));

    static object Copy(object value)
    {
        if (value is Array array) { return array.Clone(); }
        if (value is List<int[]> list) { return new List<int[]>(list); }
        return value;
    }

    /// <summary>Boots to the menu; with a new prefs file this is the very first launch.</summary>
    public static string Start(string prefsFile = null, int seed = 1)
    {
        Engine.Reset();
        foreach (var first in firstValues) { first.Key.SetValue(null, Copy(first.Value)); }
        UnityEngine.Random.InitState(seed);
        if (prefsFile == null)
        {
            prefsFile = Path.Combine(Path.GetTempPath(), "dicegame-test-" + Guid.NewGuid().ToString("N") + ".json");
        }
        Host.Boot(prefsFile);
        Engine.Frame();
        return prefsFile;
    }

    /// <summary>Boots past the first launch, so the menu shows its mode buttons.</summary>
    public static string StartReturning(int seed = 1)
    {
        string prefs = Start(null, seed);
        return Start(prefs, seed);
    }

    public static void Click(string path) { Assert.True(Host.Click(path), "cannot tap " + path); }

    public static void Wait(float seconds) { Engine.Run(seconds); }

    public static List<string> Show() { return Host.Show(); }

    /// <summary>The text shown by the object at that path.</summary>
    public static string TextOf(string path) { return Host.Find(path).GetComponent<UnityEngine.UI.Text>().text; }

    public static GameManager Board { get { return GameObject.FindWithTag("GameController").GetComponent<GameManager>(); } }

    /// <summary>A batch of AI-only games from the new-game screen; with gamesLeft reaching 0 the
    /// last game's board stays loaded.</summary>
    public static void RunBatch(string profiles, int games, int seed)
    {
        StartReturning(seed);
        Click("NewGameButton");
        Click("NewGamePlayButton");
        foreach (string set in new[] { "testRunning true", "gamesLeft " + games, "numberOfPlayers 2", "playerProfil " + profiles })
        {
            Assert.Equal(string.Empty, Host.Execute("set " + set));
        }
        Until(() => StaticData.gamesLeft == 0, 300 * games);
    }

    /// <summary>What the game prints while the action runs.</summary>
    public static string Printed(Action action)
    {
        var printed = new StringWriter();
        TextWriter console = Console.Out;
        Console.SetOut(printed);
        try { action(); }
        finally { Console.SetOut(console); }
        return printed.ToString();
    }

    /// <summary>Runs frames until the condition holds, failing after that much game time.</summary>
    public static void Until(Func<bool> condition, float seconds = 600f)
    {
        for (int i = 0; i < seconds * 60 && !condition(); i++) { Engine.Frame(); }
        Assert.True(condition(), "condition not reached in " + seconds + " s");
    }
}
