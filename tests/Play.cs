/*
 * Boots scenes through Host, runs text commands, and reads back UI text, active state and player
 * preferences for tests. Output is captured by temporarily redirecting Console.Out, and culture is
 * pinned so formatted numbers match on any machine.
 */
using System;
using System.Globalization;
using System.IO;
using UnityEngine;
using UnityEngine.UI;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Starts the example's scenes and runs its commands.</summary>
static class Play
{
    static Play()
    {
        // Threads that have not set their own culture use the invariant one, so numbers print like
        // "1.5" everywhere.
        CultureInfo.DefaultThreadCurrentCulture = CultureInfo.InvariantCulture;
    }

    /// <summary>Boots the scene; with preferences, sets them and loads it again so they are read at start.</summary>
    public static void Start(string scene, params string[] prefs)
    {
        Host.Boot(scene);
        foreach (var pref in prefs) Host.Execute("pref " + pref);
        if (prefs.Length > 0) Host.Execute("load " + scene);
    }

    /// <summary>Runs the commands and returns what they printed.</summary>
    public static string Run(params string[] lines)
    {
        var output = new StringWriter();
        var console = Console.Out;
        Console.SetOut(output);
        try
        {
            foreach (var line in lines) Host.Execute(line);
        }
        finally
        {
            // Restored in finally, so a throwing command never leaves later output captured; its
            // exception then escapes and discards this capture.
            Console.SetOut(console);
        }
        return output.ToString();
    }

    public static void WithCulture(string culture, Action action)
    {
        var old = CultureInfo.CurrentCulture;
        CultureInfo.CurrentCulture = new CultureInfo(culture);
        try
        {
            action();
        }
        finally
        {
            // Restored even if the action throws.
            CultureInfo.CurrentCulture = old;
        }
    }

    public static T Get<T>(string name)
    {
        return Host.Named(name).GetComponent<T>();
    }

    public static string Text(string name)
    {
        return Get<Text>(name).text;
    }

    public static bool On(string name)
    {
        return Host.Named(name).activeInHierarchy;
    }

    public static int Int(string key)
    {
        // An absent key reads as 0.
        return PlayerPrefs.GetInt(key);
    }
}
