/*
 * Tests of the box_test boxing match: ring setup and countdown, punches, guard, dodges and walking
 * driven by taps, holds, tilts and finger phases, the opponent's moves, the super move, the pause
 * menu, round outcomes and the camera. Most tests begin with Play.Fight and read state from the
 * boxing component on the main camera, its player and player2 objects, and the static
 * boxing.gameStart flag. FramesShown, Rope and WinRound are helpers shared by several tests.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class MatchTests
{
    // Each frame that the shown sprite changes to, until the condition holds.
    static List<string> FramesShown(Func<GameObject> shown, Func<bool> until, float seconds)
    {
        List<string> frames = new List<string>();
        // The shown object is looked up again on every tick because it can be replaced, as
        // countDown is by fight. A null object records nothing, and a texture equal to the last
        // recorded one is skipped. A frame that comes back after a different one is therefore
        // recorded a second time.
        Play.Until(() =>
        {
            GameObject sprite = shown();
            string frame = sprite == null ? null : sprite.renderer.material.mainTexture.name;
            if (frame != null && (frames.Count == 0 || frames[frames.Count - 1] != frame))
            {
                frames.Add(frame);
            }
            // The condition is checked after recording, so the frame visible on the tick when it
            // turns true is still captured.
            return until();
        }, seconds);
        return frames;
    }

    [Fact]
    public void StartSetsTheRingThenCountsDownToTheFight()
    {
        Play.Start("box_test", "playerNum 0", "OpponentNum 1", "Num 0");
        Play.Run("wait 0.1");
        boxing box = Camera.main.GetComponent<boxing>();
        Assert.NotNull(GameObject.Find("arena5(Clone)"));
        Assert.Equal(new[] { "Mex", "Jap" }, new[] { box.player.name, box.player2.name });
        // The player starts here, and by the end of the countdown it stands at (-0.11, 0.72,
        // -0.08): it has moved in x and z while its height stays at 0.72.
        Assert.Equal(new Vector3(-0.87f, 0.72f, -0.86f), box.player.transform.position);
        Play.Run("wait 2");
        Assert.Equal("sounds/gameSounds/voicesEngIntro/intro_0", box.voice.clip.name);
        Assert.True(box.voice.isPlaying);
        // The ?? operator returns countDown while that object exists and fight after it is gone,
        // so one list traces the whole countdown.
        List<string> frames = FramesShown(() => GameObject.Find("countDown") ?? GameObject.Find("fight"), () => boxing.gameStart, 10);
        Assert.Equal(new[] { "countDown/3", "countDown/2", "countDown/1", "fight/0" }, frames);
        Assert.Equal(new Vector3(-0.11f, 0.72f, -0.08f), box.player.transform.position);
        Assert.True(GameObject.Find("Botones").active);
        Play.Run("wait 0.1");
        Assert.Equal(new Vector3(0, 100, -10), GameObject.Find("guiAll").transform.position);
    }

    [Fact]
    public void ButtonsThrowJabsAndHooks()
    {
        boxing box = Play.Fight();
        string[] punches = { "right_jab", "right_hook", "left_hook", "left_jab" };
        // Each button maps to punches[button - 1]; for example, button 3 plays left_hook. The 0.6
        // s wait returns the player to standing before the next tap.
        for (int button = 1; button <= 4; button++)
        {
            Play.Run("tap " + button);
            Assert.True(box.player.animation.IsPlaying(punches[button - 1]));
            Play.Run("wait 0.6");
            Assert.True(box.player.animation.IsPlaying("standing"));
        }
    }

    [Fact]
    public void HoldingChargesAPunchAndALateReleaseCancels()
    {
        boxing box = Play.Fight();
        Play.Finger("4", TouchPhase.Began);
        // A 0.9 s stationary hold on button 4 charges left_super_punch. Releasing returns the
        // player to standing, and a 0.8 s hold on button 1 ends with no right_jab at all.
        Play.Finger("4", TouchPhase.Stationary, 0.9f);
        Assert.True(box.player.animation.IsPlaying("left_super_punch"));
        Play.Finger("4", TouchPhase.Ended);
        Assert.True(box.player.animation.IsPlaying("standing"));
        Play.Run("wait 0.6", "hold 1 0.8");
        Assert.True(box.player.animation.IsPlaying("standing"));
        Assert.False(box.player.animation.IsPlaying("right_jab"));
    }

    [Fact]
    public void HoldingGuardStartsThenLoopsTheGuardUntilLifted()
    {
        boxing box = Play.Fight();
        Play.Finger("guard", TouchPhase.Began);
        Assert.True(box.player.animation.IsPlaying("guard_start"));
        Play.Finger("guard", TouchPhase.Stationary, 0.6f);
        Assert.True(box.player.animation.IsPlaying("guard_loop"));
        // After a 0.6 s hold, the left guard counter shows texture GuardCountLeft/4.
        Assert.Equal("GuardCountLeft/4", Play.Find<Renderer>("GuardCountLeft").material.mainTexture.name);
        Play.Finger("guard", TouchPhase.Ended);
        Play.Run("wait 0.06");
        Assert.True(box.player.animation.IsPlaying("standing"));
    }

    [Fact]
    public void ExhaustedGuardPopsItsCounterThreeTwoOneZeroThenGuardsAgain()
    {
        boxing box = Play.Fight();
        // Guard stamina is emptied first, so tapping guard must leave moznaGuardPl1 false until
        // the counter has run. Afterwards StanGuardLeft is expected back at 5.
        box.gui.StanGuardLeft = 0;
        Play.Run("tap guard");
        Assert.False(box.moznaGuardPl1);
        List<string> frames = FramesShown(() =>
        {
            GameObject counter = GameObject.Find("guardTimeLeft");
            // The counter is recorded only while its x scale is above 0.49, so frames shown at a
            // smaller scale are ignored.
            return counter != null && counter.transform.lossyScale.x > 0.49f ? counter : null;
        }, () => box.moznaGuardPl1, 6);
        Assert.Equal(new[] { "guardTimeLeft/3", "guardTimeLeft/2", "guardTimeLeft/1", "guardTimeLeft/0" }, frames);
        Assert.Equal(5, box.gui.StanGuardLeft);
        Assert.Null(GameObject.Find("guardTimeLeft_o"));
    }

    [Fact]
    public void TiltingDodgesOnlyWithNoFingerDown()
    {
        boxing box = Play.Fight();
        Play.Finger("Joystick", TouchPhase.Began);
        // The tilt is applied while the Joystick finger is down and causes no dodge. Once the
        // finger lifts, avoid_left plays within 0.06 s. A tilt of 0 0.5 gives avoid_left and 0
        // -0.5 gives avoid_right, with a level tilt and 0.6 s between them so the first dodge
        // ends.
        Play.Run("tilt 0 0.5");
        Play.Finger("Joystick", TouchPhase.Stationary, 0.1f);
        Assert.False(box.player.animation.IsPlaying("avoid_left"));
        Play.Finger("Joystick", TouchPhase.Ended);
        Play.Run("wait 0.06");
        Assert.True(box.player.animation.IsPlaying("avoid_left"));
        Play.Run("tilt 0 0", "wait 0.6", "tilt 0 -0.5", "wait 0.06");
        Assert.True(box.player.animation.IsPlaying("avoid_right"));
    }

    // Another collider at the legs' height, the given share of the way from the player to the opponent.
    static void Rope(boxing box, float along, GameObject legs, float size)
    {
        // The box is placed on the player-to-opponent line at the given share; for example, along
        // 0.2 puts it a fifth of the way from the player. Its height comes from the given legs
        // collider, and it is a cube of the given size. It stays in the scene for the rest of the
        // test.
        Transform rope = new GameObject("rope").AddComponent<BoxCollider>().transform;
        Vector3 at = Vector3.Lerp(box.player.transform.position, box.player2.transform.position, along);
        rope.position = new Vector3(at.x, legs.transform.position.y, at.z);
        rope.localScale = Vector3.one * size;
    }

    [Fact]
    public void JoystickWalksForwardToTheOpponentAndBack()
    {
        boxing box = Play.Fight();
        float start = Vector3.Distance(box.player.transform.position, box.player2.transform.position);
        // A 2 s hold at x 175 walks the player forward until 0.2 to 0.3 from the opponent.
        Play.Run("hold 175 100 2");
        float near = Vector3.Distance(box.player.transform.position, box.player2.transform.position);
        Assert.InRange(near, 0.2f, 0.3f);
        // With a small box placed ahead at leg height, a further 1 s forward hold must leave the
        // distance unchanged to three decimals. A hold at x 25 then has to open the gap by more
        // than 0.1.
        Rope(box, 0.2f, box.colliderNogiPl1, 0.02f);
        Play.Run("hold 175 100 1");
        Assert.Equal(near, Vector3.Distance(box.player.transform.position, box.player2.transform.position), 3);
        Play.Run("hold 25 100 1");
        Assert.True(Vector3.Distance(box.player.transform.position, box.player2.transform.position) > near + 0.1f);
    }

    [Fact]
    public void OpponentPunchesGuardsStepsBackAndComesForward()
    {
        boxing box = Play.Fight();
        HashSet<string> seen = new HashSet<string>();
        // Each tick adds the opponent's current clip to the set. The test passes once jab, guard,
        // step back and step forward have all been seen, within 60 s.
        Play.Until(() =>
        {
            seen.Add(box.actualAnim2);
            return seen.IsSupersetOf(new[] { "left_jab", "guard_loop", "walk_back", "walk_forward" });
        }, 60);
    }

    [Fact]
    public void OpponentsStepPastAnotherColliderStillHoldsThePlayersStep()
    {
        boxing box = Play.Fight();
        // The box sits near the opponent at the opponent's leg height. While the opponent walks
        // forward, a 0.3 s hold at y 25 must not move the player at all.
        Rope(box, 0.8f, box.colliderNogiPl2, 0.08f);
        Play.Run("tap 100 175");
        Play.Until(() => box.actualAnim2 == "walk_forward", 2);
        Vector3 at = box.player.transform.position;
        Play.Run("hold 100 25 0.3");
        Assert.Equal(at, box.player.transform.position);
    }

    [Fact]
    public void ChargedBarLetsSpaceOrTheButtonPlayTheSuperMoveInSlowMotion()
    {
        boxing box = Play.Fight();
        // Six peer 110 commands and a 0.04 s wait light the super button. Space plays super_power1
        // and removes the button, time slows to exactly 0.09, and the camera narrows below 55
        // degrees of field of view. After time returns to 1, twelve more peer 110 commands let a
        // tap on the button play super_power2.
        Play.Run("peer 110", "peer 110", "peer 110", "peer 110", "peer 110", "peer 110", "wait 0.04");
        Assert.Equal("superComboButton/0", Play.Find<Renderer>("superComboButton").material.mainTexture.name);
        Play.Run("key space");
        Assert.True(box.player.animation.IsPlaying("super_power1"));
        Assert.Null(GameObject.Find("superComboButton"));
        Play.Until(() => Time.timeScale < 1, 1);
        Assert.Equal(0.09f, Time.timeScale);
        Play.Run("wait 0.2");
        Assert.True(Camera.main.fieldOfView < 55);
        Play.Until(() => Time.timeScale == 1, 1);
        for (int i = 0; i < 12; i++)
        {
            Play.Run("peer 110");
        }
        Play.Run("wait 0.6", "tap superComboButton");
        Assert.True(box.player.animation.IsPlaying("super_power2"));
    }

    [Fact]
    public void PauseStopsTimeAndTheMenuShowsHowToContinuesOrLeaves()
    {
        boxing box = Play.Fight();
        Play.Run("tap pause");
        // Pausing stops time, clears gameStart and removes the Botones controls.
        Assert.Equal(0, Time.timeScale);
        Assert.False(boxing.gameStart);
        Assert.Null(GameObject.Find("Botones"));
        // A tap at 480 128 opens the how-to pages. Each tap at 480 600 moves one page on, and
        // after the sixth tap no page is left and semi is shown.
        Play.Run("tap 480 128");
        for (int page = 1; page <= 6; page++)
        {
            Assert.NotNull(GameObject.Find("howTo" + page));
            Play.Run("tap 480 600");
        }
        Assert.Null(GameObject.Find("howTo6"));
        Assert.NotNull(GameObject.Find("semi"));
        Play.Run("tap buttonContinueEnglish");
        Assert.Equal(1, Time.timeScale);
        Assert.True(boxing.gameStart && GameObject.Find("Botones") != null);
        Assert.Null(GameObject.Find("buttonContinueEnglish"));
        // After continuing, p reopens the pause menu, and leaving from it must restore time scale
        // 1 on the menu.
        Play.Run("wait 0.1", "key p", "tap buttonMainTitleEnglish");
        Assert.Equal("box_menu", Engine.LevelName);
        Assert.Equal(1, Time.timeScale);
    }

    static void WinRound(boxing box)
    {
        // Waits up to 15 s for whichever comes first: the level changing, the next round starting,
        // or the player's second round win.
        Play.Run("tap 4", "peer 600");
        Play.Until(() => Engine.LevelName != "box_test" || boxing.gameStart || box.winRoundPlayer == 2, 15);
    }

    [Fact]
    public void RoundsAreBestOfThreeAndAStoryWinLoadsTheNextOpponent()
    {
        boxing box = Play.Fight("playerNum 0", "OpponentNum 1");
        WinRound(box);
        Assert.Equal(1, box.winRoundPlayer);
        Assert.Equal("RoundCountLeft/0", Play.Find<Renderer>("RoundCountLeft").material.mainTexture.name);
        // These commands give the opponent a round, so the match reaches a third round before the
        // player's second win.
        Play.Run("peer 3", "peer 601", "wait 1");
        Assert.Equal(1, box.winRoundPlayer2);
        Play.Until(() => boxing.gameStart, 15);
        WinRound(box);
        Assert.True(box.player.animation.IsPlaying("victory"));
        // Also stops once the boxing component compares equal to null.
        Play.Until(() => Engine.LevelName != "box_test" || box == null, 10);
        // A story win moves OpponentNum from 1 to 2 and Num from 0 to 1.
        Assert.Equal(new[] { 2, 1 }, new[] { boxMenu.OpponentNum(), boxMenu.Num() });
    }

    [Theory]
    [InlineData("czyVs 0", 9, "comic_story")]
    [InlineData("czyVs 1", 2, "box_menu")]
    public void WinningTheLastStoryMatchOrAQuickMatchLeavesTheRing(string mode, int opponent, string level)
    {
        // With czyVs 0 and opponent 9, the match win loads comic_story with IntroOutro 1. With
        // czyVs 1 and opponent 2, it loads box_menu and IntroOutro reads 0.
        boxing box = Play.Fight("playerNum 1", "OpponentNum " + opponent, mode);
        WinRound(box);
        Play.Until(() => boxing.gameStart, 15);
        WinRound(box);
        Play.Until(() => Engine.LevelName != "box_test", 10);
        Assert.Equal(level, Engine.LevelName);
        Assert.Equal(mode == "czyVs 0" ? 1 : 0, comicStory.IntroOutro());
    }

    [Fact]
    public void CameraOrbitsBeforeTheFightFramesBothFightersThenCirclesTheWinner()
    {
        Play.Start("box_test", "playerNum 0", "OpponentNum 1");
        Play.Run("wait 1");
        Transform cam = Camera.main.transform;
        float angle = cam.eulerAngles.y;
        Play.Run("wait 0.1");
        // Before the fight, the camera yaw must change within 0.1 s at one decimal place of
        // precision, which shows the camera is turning.
        Assert.NotEqual(angle, cam.eulerAngles.y, 1);
        Play.Until(() => boxing.gameStart, 12);
        Play.Run("wait 3");
        boxing box = Camera.main.GetComponent<boxing>();
        Vector3 middle = (box.player.transform.position + box.player2.transform.position) / 2;
        Vector3 look = cam.rotation * Vector3.forward;
        // A point along the camera's forward axis, as far out as the midpoint, must lie within 0.1
        // of the midpoint between the fighters, so the camera is aimed at that midpoint.
        Assert.True(Vector3.Distance(middle, cam.position + look * Vector3.Distance(middle, cam.position)) < 0.1f);
        Play.Run("tap 4", "peer 600", "wait 1");
        Vector3 target = box.cameraF.target.position;
        // After the winning blow, the camera target must be closer to the player than the old
        // midpoint is.
        Assert.True(Vector3.Distance(target, box.player.transform.position) < Vector3.Distance(middle, box.player.transform.position));
    }
}
