// The host's part: sets persistentDataPath, registers the scenes and prefabs, loads "Warning", then reads typed commands; at quit or the end of input
// the player quits, destroying every object, so what the game saves on leaving is saved.
using System;
using UnityEngine;

public static class Program
{
    public static void Main()
    {
        Host.Start(Environment.GetEnvironmentVariable("SNOWBOARD_DATA"));
        Engine.SceneLoaded += name => Console.WriteLine("== scene " + name);
        Console.WriteLine("== scene " + Engine.SceneName);
        string line;
        while ((line = Console.ReadLine()) != null && line.Trim() != "quit")
        {
            if (line.Trim().Length == 0) continue;
            string result = Host.Command(line.Trim());
            if (result.Length > 0) Console.Write(result);
        }
        Engine.Quit();
    }
}
