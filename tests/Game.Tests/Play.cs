// Drives the game as a player would, through the host's own scenes and commands.
using System;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public static class Play
{
    public static void Start(string scene, params string[] prefs)
    {
        Host.Start("box_menu");
        foreach (string pref in prefs)
        {
            Host.Run("pref " + pref);
        }
        Engine.LoadLevel(scene);
    }

    public static void Run(params string[] commands)
    {
        foreach (string command in commands)
        {
            Host.Run(command);
        }
    }

    public static T Find<T>(string name)
    {
        return GameObject.Find(name).GetComponent<T>();
    }
}
