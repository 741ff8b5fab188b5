using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// The scripts keep static state, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Plays the example as a user does: a scene to start on, then typed commands. Each test gets a new
/// data folder.
/// </summary>
public abstract class Played
{
    protected Played()
    {
        Application.persistentDataPath = Directory.CreateTempSubdirectory("play").FullName;
    }

    /// <summary>
    /// Starts the example on a scene, types the commands and gives what show prints then.
    /// </summary>
    protected static string Play(string scene, params string[] commands)
    {
        Host.Start(scene);
        return Type(commands);
    }

    protected static string Type(params string[] commands)
    {
        foreach(string command in commands) Host.Run(command);
        return Host.Show();
    }

    /// <summary>
    /// The line that show prints for the named object; empty when it isn't shown.
    /// </summary>
    protected static string Line(string shown, string name)
    {
        return shown.Split('\n').FirstOrDefault(l => l.StartsWith(name + " ")) ?? string.Empty;
    }

    /// <summary>
    /// The title after its opening fade, with the choice at the given index taken.
    /// </summary>
    protected static string Choose(int choice)
    {
        Play("Title", "wait 26");
        for(int i = 0; i < choice; i++) Type("down", "wait 10");
        return Type("z", "wait 30");
    }

    protected static string Logged(Action action)
    {
        var before = Console.Out;
        var log = new StringWriter();
        Console.SetOut(log);
        try
        {
            action();
        }
        finally
        {
            Console.SetOut(before);
        }
        return log.ToString();
    }
}
