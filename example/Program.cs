using System;
using UnityEngine;

/// <summary>
/// The host: registers the build settings, loads the menu, then runs one typed command a line, each
/// ending with a frame, until quit, Application.Quit or the end of input. Prefs are saved then.
/// </summary>
public static class Program
{
    public static void Main()
    {
        Host.Start();
        string line;
        while (!EngineHost.QuitRequested && (line = Console.ReadLine()) != null && Host.Run(line, Console.Out)) { }
        PlayerPrefs.Save();
    }
}
