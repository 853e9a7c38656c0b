using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Drives the game as the README's start does: the player's commands on a fresh save folder.</summary>
public static class TestPlayer
{
    public static string DataPath;

    /// <summary>Starts the game anew with an empty save folder (or the given one).</summary>
    public static void Start(string dataPath = null)
    {
        DataPath = dataPath ?? Path.Combine(Path.GetTempPath(), "ramen-test-" + Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(DataPath);
        UnityEngine.Random.Source = new System.Random(1);
        SDKManager.Requests.Clear();
        Player.Start(DataPath);
    }

    /// <summary>Runs the commands and returns what the game printed meanwhile.</summary>
    public static string Run(params string[] commands)
    {
        TextWriter old = Console.Out;
        var output = new StringWriter();
        Console.SetOut(output);
        try { foreach (string c in commands) Player.Do(c); }
        finally { Console.SetOut(old); }
        return output.ToString();
    }

    public static GameObject Find(string path) => Player.Resolve(path);

    /// <summary>A save made by setup (on top of a new game's), then the start, the title, loading
    /// and the level map.</summary>
    public static string ToMap(Action setup = null)
    {
        string path = Path.Combine(Path.GetTempPath(), "ramen-test-" + Guid.NewGuid().ToString("N"));
        Application.persistentDataPath = path;
        new GameSaveController().GamedataRead();
        setup?.Invoke();
        new GameSaveController().GameDataSave();
        Start(path);
        return Run("wait 3", "click Canvas/StartBtn", "wait 1");
    }

    public static T Get<T>(string path) => Find(path).GetComponent<T>();
    public static string Text(string path) => Get<UnityEngine.UI.Text>(path).text;
    public static bool Active(string path) => Find(path) != null && Find(path).activeInHierarchy;
}
