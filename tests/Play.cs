using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test starts from a clean engine and loads its scene through the example's builders.</summary>
public abstract class Play
{
    /// <summary>
    /// Host is shared static state, so every test resets it, and parallel runs are turned off.
    /// </summary>
    protected Play()
    {
        Host.Reset();
        Scenes.Register();
    }

    protected static void Load(string scene)
    {
        Host.Load(scene);
        Host.Frame();
    }

    /// <summary>The "Game" scene once its intro is over.</summary>
    protected static void StartGame()
    {
        Load("Game");
        // 2.6 s covers the intro, which settles at about 2.55 s.
        Host.Run(2.6f);
    }

    protected static void Do(params string[] commands)
    {
        foreach (string command in commands)
        {
            Program.Do(command);
        }
    }

    /// <summary>A fast upward flick, then the ball knocks the pins and the turn runs out.</summary>
    protected static void Throw(int pins)
    {
        // The 5 s wait outlasts the turn timer of about 4 s.
        Do("down 640 300", "drag 640 330", "up", "knock " + pins, "wait 5");
    }

    protected static T Get<T>()
    {
        // First throws InvalidOperationException when no live T exists.
        return Host.Live<T>().First();
    }

    protected static string Text(string name)
    {
        return Host.Live<Text>().FirstOrDefault(t => t.name == name)?.text;
    }

    protected static bool Shown(string name)
    {
        // GameObject.Find skips inactive objects, so a hidden object counts as not shown.
        return GameObject.Find(name) != null;
    }
}
