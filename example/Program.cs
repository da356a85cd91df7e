using System;
using UnityEngine;

/// <summary>
/// Starts the game as Unity would, then plays the commands read from standard input, one a line,
/// until the end of input. With no input it shows the menu's header after a few seconds.
/// The start argument --development-build makes it a development build (Debug.isDebugBuild).
/// </summary>
public static class Program
{
    public const string DEVELOPMENT_BUILD = "--development-build";

    public static int Main(string[] args)
    {
        bool developmentBuild = false;
        foreach (string arg in args)
        {
            if (arg == DEVELOPMENT_BUILD)
            {
                developmentBuild = true;
            }
            else
            {
                Console.Error.WriteLine("unknown argument: " + arg + " (the only one is " + DEVELOPMENT_BUILD + ")");
                return 2;
            }
        }
        Host.Start(null, developmentBuild);
        bool anyInput = false;
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            anyInput = true;
            Run(line);
        }
        if (!anyInput)
        {
            Run("wait 6");
            Run("show " + MenuScene.HEADER);
        }
        EngineHost.ApplicationQuit();
        return 0;
    }

    private static void Run(string line)
    {
        Console.WriteLine("> " + line);
        string output = Host.Execute(line);
        if (output.Length > 0)
        {
            Console.WriteLine(output);
        }
    }
}
