/*
 * The example host: does Unity's part for the scripts. It registers the scene builders, loads
 * "splach", then reads one command a line from standard input until its end or Application.Quit.
 * Preferences and saved levels go to the folder named by GAME_DATA_DIR, else ./gamedata.
 */
using System;
using UnityEngine;

public static class Program
{
    public static void Main()
    {
        Engine.Reset(Environment.GetEnvironmentVariable("GAME_DATA_DIR") ?? "gamedata");
        Scenes.Register();
        Engine.Load("splach");
        string line;
        while (!Engine.quit && (line = Console.ReadLine()) != null)
        {
            Commands.Run(line);
        }
    }
}
