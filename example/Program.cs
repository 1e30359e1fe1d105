/*
 * The start: sets the engine stand-in going, loads Splash (or the scene named by the first
 * argument) and plays commands read from standard input, one per line, until the input ends,
 * `quit`, or Application.Quit.
 */
using System;
using System.IO;
using UnityEngine;

public static class Program
{
    public static void Main(string[] args)
    {
        Engine.SettingsPath = Environment.GetEnvironmentVariable("GAME_SETTINGS")
            ?? Path.Combine(AppContext.BaseDirectory, "settings.json");
        Host host = new Host();
        Console.Write(host.Start(args.Length > 0 ? args[0] : "Splash"));
        string line;
        while (!host.Ended && (line = Console.ReadLine()) != null)
        {
            Console.WriteLine("> " + line);
            Console.Write(host.Run(line));
        }
    }
}
