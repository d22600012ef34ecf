// Drives the game as a player would, through the host's own scenes and commands.
using System;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public static class Play
{
    // As a new run: the game's own statics back at their start values too.
    static void Fresh()
    {
        Host.Start("box_menu");
        Menu.Language = "English";
        boxing.gameStart = false;
        gui_box.menuActive = false;
        UnityEngine.Random.seed = 7;
    }

    public static void Start(string scene, params string[] prefs)
    {
        Fresh();
        foreach (string pref in prefs)
        {
            Host.Run("pref " + pref);
        }
        Engine.LoadLevel(scene);
    }

    // A scene with nothing in it, for a part that the test builds itself.
    public static void Empty()
    {
        Fresh();
        Engine.AddScene("empty", () => { });
        Engine.LoadLevel("empty");
    }

    public static void Run(params string[] commands)
    {
        foreach (string command in commands)
        {
            Host.Run(command);
        }
    }

    // A story match between fighters 0 and 1, run until the fight starts.
    public static boxing Fight(params string[] prefs)
    {
        Start("box_test", prefs.Length > 0 ? prefs : new[] { "playerNum 0", "OpponentNum 1" });
        Until(() => boxing.gameStart, 12);
        return Camera.main.GetComponent<boxing>();
    }

    // Runs frames until the condition holds, failing after the given seconds.
    public static void Until(Func<bool> condition, float seconds)
    {
        for (float waited = 0; !condition(); waited += Engine.FrameTime)
        {
            Assert.True(waited < seconds, "timed out");
            Engine.Frame();
        }
    }

    // One finger, kept in one phase for the given seconds (one frame at least), not lifted.
    public static void Finger(string name, TouchPhase phase, float seconds = 0)
    {
        Vector2 at = Host.Locate(name);
        Engine.touches = new[] { new Touch { phase = phase, position = at, tapCount = 1 } };
        do
        {
            Engine.Frame();
            seconds -= Engine.FrameTime;
        }
        while (seconds > 0.001f);
        Engine.touches = new Touch[0];
    }

    public static T Find<T>(string name)
    {
        return GameObject.Find(name).GetComponent<T>();
    }
}
