// Shared test helpers: play a scene through the engine's input calls and read what it printed.
using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public abstract class Play : IDisposable
{
    readonly StringWriter output = new StringWriter();
    readonly TextWriter console = Console.Out;

    protected Play() => Console.SetOut(output);

    public void Dispose() => Console.SetOut(console);

    protected string Printed => output.ToString();

    /// <summary>The game ended won, printed its line, and no script threw.</summary>
    protected void Won(EduUtils.Interface.MainGameScript game, string line) => Ended(game, 1, line);

    /// <summary>The game ended lost, printed its line, and no script threw.</summary>
    protected void Lost(EduUtils.Interface.MainGameScript game, string line) => Ended(game, 0, line);

    void Ended(EduUtils.Interface.MainGameScript game, int result, string line)
    {
        Assert.Equal(result, game.gameResult);
        Assert.Contains(line, Printed);
        Assert.Equal(0, Engine.ErrorCount);
    }

    protected static void Wait(float seconds) => Engine.Run(seconds);

    protected static void Click(string name)
    {
        var target = GameObject.Find(name);
        Assert.NotNull(target);
        Engine.MouseDown(target);
        Engine.Step();
        Engine.MouseUp();
        Engine.Step();
    }

    protected static void Key(KeyCode key)
    {
        Engine.KeyDown(key);
        Engine.Step();
    }
}
