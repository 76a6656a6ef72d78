using System;
using System.IO;
using UnityEngine;
using Xunit;

// The engine stand-in is static: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test plays through the example's scenes with its own save file, and reads the log.</summary>
public abstract class GameTest : IDisposable
{
    readonly string prefs = Path.Combine(Path.GetTempPath(), "prefs-" + Guid.NewGuid() + ".txt");
    readonly TextWriter console = Console.Out;
    protected readonly StringWriter log = new StringWriter();

    protected GameTest()
    {
        Environment.SetEnvironmentVariable("UNITY_PLAYERPREFS", prefs);
        Console.SetOut(log);
    }

    public void Dispose()
    {
        Console.SetOut(console);
        File.Delete(prefs);
    }

    protected static void Run(params string[] lines)
    {
        foreach (string line in lines)
            Assert.Equal("", Program.Run(line));
    }

    protected static T Get<T>(string name) { return Program.Find(name).GetComponent<T>(); }
    protected static string Text(string name) { return Get<UnityEngine.UI.Text>(name).text; }
    protected static bool Shown(string name) { return Program.Find(name).activeInHierarchy; }
    protected static GControler Game { get { return GControler.Instance; } }
    protected static TruckManager Truck { get { return Game.truckChanger[Game.idTruck].GetComponent<TruckManager>(); } }

    /// <summary>A new game in the driving scene, the tutorial closed.</summary>
    protected static void NewGame(int money = 0)
    {
        Program.Start(1);
        Run("call GControler ChangeTruck true", "call GControler PauseUnpause 1", "call Tutorial SetActive false");
        Game.money = money;
    }
}
