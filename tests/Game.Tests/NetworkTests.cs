/*
 * Tests of a networked match. One test runs a separate Host.dll process over standard input and
 * output; the others drive the match in-process after peer commands, and one checks the
 * GKExtension event API directly. Networked holds the preferences every networked run starts with.
 * RunHost writes them as pref lines ahead of its commands, and NetworkedFight passes them to
 * Play.Start.
 */
using System;
using System.Diagnostics;
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class NetworkTests
{
    static readonly string[] Networked = { "multi 2", "Master 1", "playerNum 1", "OpponentNum 2", "czyVs 1" };

    // The start command itself, fed on standard input; what the GameKit stand-in prints comes back.
    static string[] RunHost(params string[] commands)
    {
        // Runs Host.dll with dotnet on the box_test level from the test output directory, with
        // both standard streams redirected.
        ProcessStartInfo start = new ProcessStartInfo("dotnet", "Host.dll box_test")
        {
            WorkingDirectory = AppContext.BaseDirectory,
            RedirectStandardInput = true,
            RedirectStandardOutput = true
        };
        using (Process host = Process.Start(start))
        {
            foreach (string pref in Networked)
            {
                host.StandardInput.WriteLine("pref " + pref);
            }
            foreach (string command in commands)
            {
                host.StandardInput.WriteLine(command);
            }
            // Closing input marks the end of the commands. All output is read before WaitForExit,
            // so a full output pipe cannot block the process while the test waits on it.
            host.StandardInput.Close();
            string output = host.StandardOutput.ReadToEnd();
            host.WaitForExit();
            // TrimEntries removes a trailing carriage return, so lines compare exactly with either
            // line ending.
            return output.Split('\n', StringSplitOptions.TrimEntries);
        }
    }

    [Fact]
    public void NetworkedMatchWaitsForThePeerAndBroadcastsThePlayersMoves()
    {
        List<string> lines = new List<string>(RunHost("wait 9", "show", "peer 99", "wait 5.5", "show",
            "tap 4", "wait 0.6", "hold 1 0.9", "wait 0.6", "hold 4 0.8", "peer 3", "show", "peer 500", "wait 0.2", "show"));
        int ready = lines.IndexOf("GameKit sent 99");
        int firstShow = lines.IndexOf("level box_test");
        // The 99 message must appear, at or before the first shown level line.
        Assert.InRange(ready, 0, firstShow);
        // No show output from the first box_test level line up to the last one may list the
        // fight/0 sprite.
        Assert.DoesNotContain("sprite fight fight/0", lines.GetRange(firstShow, lines.LastIndexOf("level box_test") - firstShow));
        List<string> sent = lines.FindAll(line => line.StartsWith("GameKit sent"));
        // The sent messages must match this sequence exactly, in order.
        Assert.Equal(new[] { "GameKit sent 99", "GameKit sent 3", "GameKit sent 2", "GameKit sent 7", "GameKit sent 7" }, sent);
        Assert.Contains("animation Ger left_jab", lines);
        // After peer 500, the last reported level is the menu.
        Assert.Equal("level box_menu", lines.FindLast(line => line.StartsWith("level")));
    }

    static boxing NetworkedFight()
    {
        Play.Start("box_test", Networked);
        // The peer's 99 arrives after 4 s, then the fight has up to 6 s to start.
        Play.Run("wait 4", "peer 99");
        Play.Until(() => boxing.gameStart, 6);
        return Camera.main.GetComponent<boxing>();
    }

    [Theory]
    [InlineData(1, "left_super_punch")]
    [InlineData(2, "right_super_punch")]
    [InlineData(3, "left_jab")]
    [InlineData(4, "right_jab")]
    [InlineData(5, "left_hook")]
    [InlineData(6, "right_hook")]
    [InlineData(7, "standing")]
    [InlineData(30, "avoid_left")]
    [InlineData(31, "avoid_right")]
    [InlineData(70, "guard_loop")]
    [InlineData(80, "super_power1")]
    [InlineData(81, "super_power2")]
    [InlineData(82, "super_power3")]
    [InlineData(102, "walk_forward")]
    public void PeerCodesMoveTheOpponent(int code, string clip)
    {
        boxing box = NetworkedFight();
        // Each code must start its clip on player2 at once, with no wait.
        Play.Run("peer " + code);
        Assert.True(box.player2.animation.IsPlaying(clip));
    }

    [Fact]
    public void PeerStepsHitsBarsAndPauseActOnTheMatch()
    {
        boxing box = NetworkedFight();
        // The position of kierunekPlayer2[1] is saved first; after peer 101 and 0.3 s, player2
        // must be walking back and stand at that position to three decimals.
        Vector3 back = box.kierunekPlayer2[1].transform.position;
        Play.Run("peer 101", "wait 0.3");
        Assert.True(box.player2.animation.IsPlaying("walk_back"));
        Assert.Equal(0, Vector3.Distance(back, box.player2.transform.position), 3);
        Play.Run("peer 20", "peer 21");
        // After peer 20 and 21, the left bar reads 0.98 and the right bar 0.97.
        Assert.Equal(0.98f, box.gui.HpBarLeft.localScale.x, 3);
        Assert.Equal(0.97f, box.gui.HpBarRight.localScale.x, 3);
        Play.Run("peer 110", "peer 111", "peer 111");
        // Code 110 raises the left counter and 111 the right, by one per code.
        Assert.Equal(new[] { 1, 2 }, new[] { box.gui.licznikSuperMoveLeft, box.gui.licznikSuperMoveRight });
        Play.Run("peer 501", "wait 0.1");
        Assert.Equal(0, Time.timeScale);
        Assert.False(boxing.gameStart);
        // While the peer holds the pause, a local pause tap shows no continue button; peer 502
        // restores time and gameStart.
        Play.Run("tap pause");
        Assert.Null(GameObject.Find("buttonContinueEnglish"));
        Play.Run("peer 502");
        Assert.Equal(1, Time.timeScale);
        Assert.True(boxing.gameStart);
    }

    [Fact]
    public void GameKitExtensionIsOneInstanceWhoseEventsKeepTheirLastSubscriber()
    {
        Play.Start("box_test");
        GKExtension kit = GKExtension.Instance;
        // The static Instance and the main camera's component must be the same object, not yet
        // initialized.
        Assert.Same(kit, Camera.main.GetComponent<GKExtension>());
        Assert.False(kit.Initialized);
        List<string> heard = new List<string>();
        kit.PeerConnected += id => heard.Add("first " + id);
        // Only the second PeerConnected handler may run, so adding a handler replaces the earlier
        // one.
        kit.PeerConnected += id => heard.Add("second " + id);
        kit.SessionLost += () => heard.Add("lost");
        kit.DataReceived += data => heard.Add("data " + BitConverter.ToInt32(data, 0));
        GKExtension.OnPeerConnected("A");
        GKExtension.OnSessionLost();
        GKExtension.OnDataReceived(BitConverter.GetBytes(42));
        // No handler is attached for a disconnect, so heard must stay at three entries.
        GKExtension.OnPeerDisconnected("A");
        Assert.Equal(new[] { "second A", "lost", "data 42" }, heard);
        Assert.Equal("peer-7", kit.DisplayName("peer-7"));
        Assert.Empty(kit.AvailablePeers());
        // These two calls carry no assertion, so the test passes as long as they return without
        // throwing.
        kit.StartNetworking(true, true);
        kit.BroadcastData(BitConverter.GetBytes(5), 4, true);
    }
}
