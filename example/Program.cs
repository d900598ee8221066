using System;
using UnityEngine;

/// <summary>
/// The start: loads the game's scene and plays it from typed input, one command a line, printing
/// the screen after each (see README).
/// </summary>
public static class Program
{
    public static void Main()
    {
        GameHost host = new GameHost();
        Console.WriteLine(host.Screen());
        string line;
        while (!Engine.quitRequested && (line = Console.ReadLine()) != null)
        {
            if (line.Trim().Length == 0 || line.TrimStart().StartsWith("#")) continue;
            Console.WriteLine("> " + line.Trim());
            string note = host.Execute(line);
            if (note != null) Console.WriteLine(note);
            Console.WriteLine(host.Screen());
        }
        // The engine writes the preferences when the program ends.
        PlayerPrefs.Save();
    }
}
