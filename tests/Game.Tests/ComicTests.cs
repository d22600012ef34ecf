/*
 * Drives the comic_story scene with scripted input and checks its captions, narration clip, camera
 * stops and the level it hands off to. Each test starts a level with Play.Start, moves time
 * forward with Play.Run commands or Engine.Frame, and then reads scene state.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class ComicTests
{
    /// <summary>
    /// Reads textBig again on each call, so it returns the caption shown after the latest wait.
    /// </summary>
    static string Caption()
    {
        return Play.Find<GUIText>("textBig").text;
    }

    [Fact]
    public void IntroShowsTheFightersCaptionsOnePerPanThenTheMatch()
    {
        Play.Start("box_menu");
        Play.Run("wait 0.1", "tap buttonSpanish", "tap buttonStorySpanish", "tap buttonMex", "wait 0.3");
        Assert.Equal("sounds/ComicStory/1mex_intro", Camera.main.audio.clip.name);
        Assert.True(Camera.main.audio.isPlaying);
        GUIText text = Play.Find<GUIText>("textBig");
        List<string> captions = new List<string>();
        List<Vector3> stops = new List<Vector3>();
        // Steps one frame at a time. A caption and the camera position are recorded only when the
        // text differs from the last recorded caption, so each caption appears once, in order,
        // paired with the camera position on the frame it first showed.
        while (Engine.LevelName == "comic_story")
        {
            if (captions.Count == 0 || text.text != captions[captions.Count - 1])
            {
                captions.Add(text.text);
                stops.Add(Camera.main.transform.position);
            }
            // The 50-second bound makes a scene that never leaves fail instead of looping forever.
            Assert.True(Time.time < 50);
            Engine.Frame();
        }
        Assert.Equal(4, captions.Count);
        Assert.StartsWith("Él es The Die Hard, y vive en la cuidad de México.", captions[0]);
        Assert.StartsWith("The Die Hard no duda en entrar", captions[3]);
        // The first stop is skipped; the three positions checked are where the camera stood when
        // captions two to four appeared.
        Assert.Equal(new[] { new Vector3(21, 49, 0), new Vector3(-1, 21, 0), new Vector3(44, 22, 0) }, stops.GetRange(1, 3));
        Assert.InRange(Time.time, 43, 45);
        Assert.Equal("box_test", Engine.LevelName);
    }

    [Fact]
    public void TapSkipsToTheMatchOnlyAfterTheFirstSecond()
    {
        Play.Start("comic_story", "playerNum 4");
        PlayerPrefs.SetString("PlayerName", "Cold Mind");
        // A tap at 0.5 s leaves the scene in place, while a second tap at about 1.2 s loads
        // box_test, so the skip must unlock somewhere between those two times.
        Play.Run("wait 0.5", "tap 480 320", "wait 0.2");
        Assert.Equal("comic_story", Engine.LevelName);
        Assert.StartsWith("Cold Mind", Caption());
        Play.Run("wait 0.5", "tap 480 320", "wait 0.2");
        Assert.Equal("box_test", Engine.LevelName);
    }

    [Fact]
    public void EndingShowsTwoCaptionsOnTimersThenTheMenu()
    {
        Play.Start("comic_story", "IntroOutro 1", "playerNum 1");
        PlayerPrefs.SetString("PlayerName", "Blue Light");
        Play.Run("wait 1");
        Assert.StartsWith("Blue Light profits to gain the tournament", Caption());
        Assert.Equal("sounds/ComicStory/2jap_end", Camera.main.audio.clip.name);
        // The second caption must be up by about 10.2 s, and the menu must be loaded by about 18.2
        // s.
        Play.Run("wait 9.2");
        Assert.StartsWith("He demonstrates to his father", Caption());
        Play.Run("wait 8");
        Assert.Equal("box_menu", Engine.LevelName);
    }
}
