// The console host: builds a game's scene in code (the host's part of loading a scene), runs it
// and plays it from typed commands, one a line, until the input ends.
using System;
using System.Collections.Generic;
using System.Globalization;
using EduUtils.Interface;
using UnityEngine;

public static class Program
{
    /// <summary>
    /// Lookup ignores case, so labirint selects Labirint; each value is a scene's Build method.
    /// </summary>
    public static readonly Dictionary<string, Func<MainGameScript>> Scenes = new Dictionary<string, Func<MainGameScript>>(StringComparer.OrdinalIgnoreCase)
    {
        ["BrickDivider"] = BrickDividerScene.Build,
        ["CameleonFruitCollect"] = CameleonFruitCollectScene.Build,
        ["CameleonLakeCleaner"] = CameleonLakeCleanerScene.Build,
        ["DiamondsMining"] = DiamondsMiningScene.Build,
        ["EnergizeEarth"] = EnergizeEarthScene.Build,
        ["FruitCounterGame"] = FruitCounterGameScene.Build,
        ["GridMathCalculations"] = GridMathCalculationsScene.Build,
        ["HouseBuilderWheelOfFortune"] = HouseBuilderWheelOfFortuneScene.Build,
        ["JumpOnPlanets"] = JumpOnPlanetsScene.Build,
        ["Labirint"] = LabirintScene.Build,
        ["OrderSentences"] = OrderSentencesScene.Build,
        ["ShootRobotsInLabyrinth"] = ShootRobotsInLabyrinthScene.Build,
    };

    const string Commands = "commands: wait S, click [NAME], down NAME, up, hover NAME, key KEY, mouse X Y, show [NAME]";

    public static int Main(string[] args)
    {
        // A missing or unknown scene prints usage and the scene names, then exits with 1.
        if (args.Length == 0 || !Scenes.TryGetValue(args[0], out var build))
        {
            Console.WriteLine("usage: dotnet run --project host -- <Scene>");
            Console.WriteLine("scenes: " + string.Join(", ", Scenes.Keys));
            return 1;
        }
        // The built game is not kept; one step runs before the first command is read.
        build();
        Engine.Step();
        string line;
        // Reads until ReadLine returns null at the end of input, then exits with 0.
        while ((line = Console.ReadLine()) != null)
        {
            // With piped input the command is echoed after > so a transcript shows it beside its
            // output.
            if (Console.IsInputRedirected) Console.WriteLine("> " + line);
            Run(line);
        }
        return 0;
    }

    /// <summary>Carries out one typed command.</summary>
    public static void Run(string line)
    {
        // Runs of spaces count as one, and a blank line does nothing; words after the second are
        // only read by mouse.
        var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0) return;
        string arg = words.Length > 1 ? words[1] : null;
        switch (words[0].ToLowerInvariant())
        {
            case "wait":
                if (Number(arg, out float seconds)) Engine.Run(seconds);
                else Console.WriteLine("wait takes seconds, e.g. wait 1.5");
                break;
            case "click":
                var clicked = arg is null ? null : Named(arg);
                // A click with no name presses on null; a name with no active object has already
                // been reported and clicks nothing.
                if (arg != null && clicked is null) break;
                Engine.MouseDown(clicked);
                // A step follows both the press and the release, so each gets a step of its own.
                Engine.Step();
                Engine.MouseUp();
                Engine.Step();
                break;
            case "down":
                // With no name, Named reports it and nothing is pressed.
                if (Named(arg) is GameObject pressed)
                {
                    Engine.MouseDown(pressed);
                    Engine.Step();
                }
                break;
            case "up":
                Engine.MouseUp();
                Engine.Step();
                break;
            case "hover":
                if (Named(arg) is GameObject over)
                {
                    Engine.Hover(over);
                    Engine.Step();
                }
                break;
            case "key":
                // Names are matched ignoring case; None is refused, and the list of keys skips it
                // as the first name.
                if (Enum.TryParse(arg, true, out KeyCode key) && key != KeyCode.None)
                {
                    Engine.KeyDown(key);
                    Engine.Step();
                }
                else Console.WriteLine("no key " + arg + "; keys: " + string.Join(", ", Enum.GetNames(typeof(KeyCode))[1..]));
                break;
            case "mouse":
                // Needs exactly two numbers after mouse, otherwise prints an example.
                if (words.Length == 3 && Number(words[1], out float x) && Number(words[2], out float y))
                {
                    Engine.MoveMouse(x, y);
                    Engine.Step();
                }
                else Console.WriteLine("mouse takes screen pixels, e.g. mouse 960 540");
                break;
            case "show":
                if (arg is null) Console.Write(Engine.Show());
                else if (Named(arg) is GameObject shown) Console.Write(Engine.Show(shown));
                break;
            default:
                Console.WriteLine("unknown command " + words[0] + "; " + Commands);
                break;
        }
    }

    /// <summary>
    /// Invariant culture, so 1.5 parses with a dot whatever the machine's locale.
    /// </summary>
    static bool Number(string text, out float value) => float.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out value);

    static GameObject Named(string name)
    {
        // GameObject.Find sees only active objects, so in Labirint only the active maze's door1
        // can be found.
        var go = name is null ? null : GameObject.Find(name);
        if (go is null) Console.WriteLine("no active object named " + name);
        return go;
    }
}
