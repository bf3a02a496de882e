using System.Diagnostics;
using System.Globalization;
using System.IO;
using UnityEngine;

/// <summary>Runs the example's scenes through the stand-in's frames and the example's typed commands.</summary>
static class Play
{
    public static readonly StringWriter Output = new StringWriter();

    /// <summary>A fresh start of the example with nothing saved.</summary>
    public static void Start(int randomSeed = 1)
    {
        PlayerPrefsHelper.DeleteAll();
        Random.InitState(randomSeed);
        Host.Start();
    }

    public static void Do(params string[] commands)
    {
        foreach (string command in commands) Host.Run(command, Output);
    }

    public static T Get<T>(string name) => GameObject.Find(name).GetComponent<T>();

    public static Vector3 Position(string name) => GameObject.Find(name).transform.localPosition;

    public static bool Near(Vector3 expected, Vector3 actual) => (expected - actual).magnitude < 0.01f;

    /// <summary>Runs the test under a Russian UI culture, as a Russian system would give.</summary>
    public static void InRussian(System.Action test)
    {
        CultureInfo culture = CultureInfo.CurrentUICulture;
        try
        {
            CultureInfo.CurrentUICulture = new CultureInfo("ru-RU");
            test();
        }
        finally
        {
            CultureInfo.CurrentUICulture = culture;
        }
    }

    /// <summary>Runs the example program itself on the given input and returns what it printed.</summary>
    public static string Program(string input)
    {
        var start = new ProcessStartInfo("dotnet", Path.Combine(System.AppContext.BaseDirectory, "Example.dll"))
        {
            RedirectStandardInput = true,
            RedirectStandardOutput = true,
            RedirectStandardError = true,
        };
        using Process process = System.Diagnostics.Process.Start(start);
        process.StandardInput.Write(input);
        process.StandardInput.Close();
        string output = process.StandardOutput.ReadToEnd();
        process.WaitForExit();
        return output;
    }
}
