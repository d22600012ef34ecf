// The parts that other scripts use, each built in an empty scene.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// Feeds hand-made touches to the engine, for cases the text commands of Play.Run can't express,
/// such as a second finger or a tap count above one.
/// </summary>
public static class PartsInput
{
    /// <summary>
    /// The tap count defaults to 1, so a Touch made without it counts as a single tap; pass 2 to
    /// mark the second tap of a double tap.
    /// </summary>
    public static Touch Finger(int id, TouchPhase phase, float x, float y, int taps = 1)
    {
        return new Touch { fingerId = id, phase = phase, position = new Vector2(x, y), tapCount = taps };
    }

    /// <summary>
    /// The given touches are live for exactly one engine frame, so a held finger needs one call per
    /// frame, each with the phase it should report.
    /// </summary>
    public static void Frame(params Touch[] touches)
    {
        Engine.touches = touches;
        Engine.Frame();
        // Clearing the touches afterwards means later frames, including those run by Play.Run
        // waits, see no finger unless a test sets one again.
        Engine.touches = new Touch[0];
    }
}

/// <summary>
/// A test client that logs each observer callback by name in Calls, so a test can assert the exact
/// order of events.
/// </summary>
public class PartsClient : MonoBehaviour, IDragObserverClient
{
    public List<string> Calls = new List<string>();

    /// <summary>
    /// The hit area is a square reaching 2 world units each way from the client's position, which
    /// is 64 px on screen at 32 px a unit; a tap at (100, 100) lands at about (-11.9, -6.9) and
    /// misses.
    /// </summary>
    public bool HitTest(Vector3 position) => Mathf.Abs(position.x - transform.position.x) <= 2 && Mathf.Abs(position.y - transform.position.y) <= 2;
    public float GetDepth() => transform.position.z;
    public GameObject GetGameObject() => gameObject;
    public bool IsDraggableObject() => false;
    public bool HasFocus() => false;
    public void BeginDrag() => Calls.Add("BeginDrag");
    public void Dragging(Vector3 delta) => Calls.Add("Dragging");
    public void EndDrag() => Calls.Add("EndDrag");
    public void CancelDrag() => Calls.Add("CancelDrag");
    public void BeginMove() => Calls.Add("BeginMove");
    /// <summary>
    /// The delta is written with the invariant culture and one decimal, so the logged text is the
    /// same in every locale and small float noise does not break the string compare.
    /// </summary>
    public void Moving(Vector3 delta) => Calls.Add(string.Format(CultureInfo.InvariantCulture, "Moving {0:0.0} {1:0.0}", delta.x, delta.y));
    public void EndMove() => Calls.Add("EndMove");
    public void BeginZoom() => Calls.Add("BeginZoom");
    public void Zooming() => Calls.Add("Zooming");
    public void EndZoom() => Calls.Add("EndZoom");
    public void TouchDown() => Calls.Add("TouchDown");
    public void TouchUp() => Calls.Add("TouchUp");
    public void Click() => Calls.Add("Click");
    public void LongClick() => Calls.Add("LongClick");
    public void DoubleClick(int tapCount) => Calls.Add("DoubleClick " + tapCount);
    public void FocusOn() => Calls.Add("FocusOn");
    public void FocusOff() => Calls.Add("FocusOff");
}

// The camera shows x -15..15 and y -10..10, 32 px a unit; the client at (3, 2) is at screen (576, 384).
public class DragObserverParts
{
    readonly DragObserver observer;
    readonly PartsClient client;

    /// <summary>
    /// xUnit builds a new instance for each test, so every test starts from a fresh empty scene
    /// with one camera, one observer and one client.
    /// </summary>
    public DragObserverParts()
    {
        Play.Empty();
        GameObject cam = new GameObject("cam");
        Camera camera = cam.AddComponent<Camera>();
        camera.orthographicSize = 10;
        observer = cam.AddComponent<DragObserver>();
        observer.Cam = camera;
        observer.LayerMask = 1;
        observer.DoubleClickDuration = 0.3f;
        observer.LongClickDuration = 1f;
        observer.MinimumDistanceToMove = 1f;
        client = new GameObject("client").AddComponent<PartsClient>();
        client.transform.position = new Vector3(3, 2, 0);
        observer.AddClient(client);
    }

    /// <summary>
    /// With a DoubleClickDuration of 0.3 s, the click is held back: after 0.2 s only TouchDown and
    /// TouchUp are logged, and after 0.4 s in total the window has passed and Click follows.
    /// </summary>
    [Fact]
    public void TapSendsDownAndUpAtOnceAndTheClickOnlyAfterTheDoubleClickWindow()
    {
        Play.Run("tap 100 100");
        Assert.Empty(client.Calls);
        Play.Run("tap 576 384", "wait 0.2");
        Assert.Equal(new[] { "TouchDown", "TouchUp" }, client.Calls);
        Play.Run("wait 0.2");
        Assert.Equal(new[] { "TouchDown", "TouchUp", "Click" }, client.Calls);
    }

    [Fact]
    public void SecondTapWithTapCountTwoIsADoubleClickAndNoClick()
    {
        Play.Run("tap 576 384");
        // This second tap arrives within the 0.3 s window with a tap count of 2, so the expected
        // log shows DoubleClick 2 between its TouchDown and TouchUp, and no Click at all.
        PartsInput.Frame(PartsInput.Finger(0, TouchPhase.Began, 576, 384, 2));
        PartsInput.Frame(PartsInput.Finger(0, TouchPhase.Ended, 576, 384, 2));
        Play.Run("wait 0.5");
        Assert.Equal(new[] { "TouchDown", "TouchUp", "TouchDown", "DoubleClick 2", "TouchUp" }, client.Calls);
    }

    [Fact]
    public void MultiTapAfterTheHeldBackClickIsDroppedButStillLiftsTheClient()
    {
        // Waiting 0.4 s runs past the 0.3 s window, so the first tap's Click has already been sent
        // when the tap-count-2 touch comes; the test expects no DoubleClick for it.
        Play.Run("tap 576 384", "wait 0.4");
        PartsInput.Frame(PartsInput.Finger(0, TouchPhase.Began, 576, 384, 2));
        PartsInput.Frame(PartsInput.Finger(0, TouchPhase.Ended, 576, 384, 2));
        Play.Run("wait 0.5");
        Assert.Equal(new[] { "TouchDown", "TouchUp", "Click", "TouchDown", "TouchUp" }, client.Calls);
    }

    /// <summary>
    /// Both hold times pass the 0.3 s double-click window, so focus is taken; 0.5 s is under the 1
    /// s LongClickDuration and gives Click, while 1.2 s is over it and gives LongClick.
    /// </summary>
    [Theory]
    [InlineData("0.5", "Click")]
    [InlineData("1.2", "LongClick")]
    public void HoldPastTheDoubleClickWindowTakesFocusThenClicksOrLongClicks(string seconds, string click)
    {
        Play.Run("hold 576 384 " + seconds);
        Assert.Equal(new[] { "TouchDown", "FocusOn", "FocusOff", click, "TouchUp" }, client.Calls);
    }

    [Fact]
    public void DragPastMinimumDistanceMovesByATenthOfTheFingerDelta()
    {
        // The finger goes 240 px right and 120 px down; each expected Moving 2.4 -1.2 is a tenth
        // of a 24, -12 px step, that is, the drag split into ten equal steps.
        Play.Run("drag 576 384 816 264 0.2");
        string[] expected = new[] { "TouchDown", "BeginMove" }
            .Concat(Enumerable.Repeat("Moving 2.4 -1.2", 8))
            .Concat(new[] { "EndMove", "TouchUp" }).ToArray();
        Assert.Equal(expected, client.Calls);
    }

    [Fact]
    public void JitterWithinMinimumDistanceEndsAsAClick()
    {
        // The finger moves 20 px by 10 px, about 0.7 world units at 32 px a unit, which stays
        // under the MinimumDistanceToMove of 1, so no move starts and the press ends as a click.
        Play.Run("drag 576 384 596 394 0.1", "wait 0.4");
        Assert.Equal(new[] { "TouchDown", "TouchUp", "Click" }, client.Calls);
    }

    /// <summary>
    /// The second finger starts 64 px from the first and moves to 96 px from it, so the expected
    /// zoom is 96 / 64 = 1.5.
    /// </summary>
    [Fact]
    public void SecondFingerZoomsByTheRatioOfFingerDistances()
    {
        PartsInput.Frame(PartsInput.Finger(0, TouchPhase.Began, 576, 384));
        PartsInput.Frame(PartsInput.Finger(0, TouchPhase.Stationary, 576, 384), PartsInput.Finger(1, TouchPhase.Began, 640, 384));
        PartsInput.Frame(PartsInput.Finger(0, TouchPhase.Stationary, 576, 384), PartsInput.Finger(1, TouchPhase.Moved, 672, 384));
        Assert.Equal(1.5f, observer.CurrentZoom, 3);
        PartsInput.Frame(PartsInput.Finger(0, TouchPhase.Ended, 576, 384), PartsInput.Finger(1, TouchPhase.Stationary, 672, 384));
        Assert.Equal(new[] { "TouchDown", "BeginZoom", "Zooming", "EndZoom", "TouchUp" }, client.Calls);
    }

    [Fact]
    public void CancelMidPressEndsTheGestureAndTheReleaseSendsNothing()
    {
        PartsInput.Frame(PartsInput.Finger(0, TouchPhase.Began, 576, 384));
        // The expected FocusOn shows that twenty held frames keep the press long enough for focus
        // to be taken before the cancel.
        for (int i = 0; i < 20; i++)
        {
            PartsInput.Frame(PartsInput.Finger(0, TouchPhase.Stationary, 576, 384));
        }
        // After CancelAction, the expected log gets FocusOff and TouchUp but no Click or
        // LongClick, either from the release or after the wait.
        observer.CancelAction();
        PartsInput.Frame(PartsInput.Finger(0, TouchPhase.Ended, 576, 384));
        Play.Run("wait 0.5");
        Assert.Equal(new[] { "TouchDown", "FocusOn", "FocusOff", "TouchUp" }, client.Calls);
    }

    [Fact]
    public void DisableMidPressEndsThePressAndIgnoresTouchesUntilEnabled()
    {
        PartsInput.Frame(PartsInput.Finger(0, TouchPhase.Began, 576, 384));
        // Disabling the observer is expected to end the press at once; the one TouchUp in the log
        // comes from this, and neither the release nor the next tap adds anything.
        observer.DisableObserver();
        PartsInput.Frame(PartsInput.Finger(0, TouchPhase.Ended, 576, 384));
        Play.Run("tap 576 384", "wait 0.5");
        Assert.Equal(new[] { "TouchDown", "TouchUp" }, client.Calls);
        // Once the observer is enabled again, a plain tap is seen and logged as before.
        observer.EnableObserver();
        Play.Run("tap 576 384");
        Assert.Equal(new[] { "TouchDown", "TouchUp", "TouchDown", "TouchUp" }, client.Calls);
    }
}

/// <summary>
/// Covers the registry of named animations per scene directory: adding, finding, removing, cloning
/// and looking up events and frames.
/// </summary>
public class AnimationContainerParts
{
    readonly AnimationContainer container;

    public AnimationContainerParts()
    {
        Play.Empty();
        container = new GameObject("container").AddComponent<AnimationContainer>();
        container.Animations = new AnimationContainer.Animation2DEventFrameInfo[0];
    }

    /// <summary>
    /// Each entry gets one texture, so that clone and clear have something to copy or drop.
    /// </summary>
    static AnimationContainer.Animation2DEventFrameInfo Info(string name, string scene, params Animation2D.AnimationEvent[] events)
    {
        return new AnimationContainer.Animation2DEventFrameInfo(name, scene) { Textures = new Texture[] { new Texture2D() }, Events = events };
    }

    /// <summary>
    /// Builds an event whose frames carry only the given names, which is all the frame lookups
    /// compare.
    /// </summary>
    static Animation2D.AnimationEvent Event(string name, params string[] frames)
    {
        return new Animation2D.AnimationEvent { Name = name, Frames = frames.Select(f => new Animation2D.Frame { Name = f }).ToArray() };
    }

    [Fact]
    public void AddIgnoresARepeatedNameAndSceneAndRemoveKeepsTheOrder()
    {
        var a = Info("walk", "s1");
        var b = Info("walk", "s2");
        var c = Info("run", "s1");
        var d = Info("jab", "s1");
        // The last entry repeats the name and scene of a and is expected to be skipped, while b
        // shares only the name and c and d share only the scene, and all three are kept.
        foreach (var info in new[] { a, b, c, d, Info("walk", "s1") })
        {
            container.AddAnimation(info);
        }
        Assert.Equal(new[] { a, b, c, d }, container.Animations);
        Assert.Same(b, container.FindAnimation("walk", "s2"));
        Assert.Null(container.FindAnimation("walk", "s3"));
        // Removal works both by name and scene and by entry, and each time the remaining entries
        // keep their relative order.
        container.RemoveAnimation("walk", "s2");
        Assert.Equal(new[] { a, c, d }, container.Animations);
        container.RemoveAnimation(a);
        Assert.Equal(new[] { c, d }, container.Animations);
        container.RemoveAnimation("jab", "s1");
        Assert.Equal(new[] { c }, container.Animations);
    }

    [Fact]
    public void CloneIsANewUnregisteredEntryAndClearDropsOnlyTextures()
    {
        var walk = Info("walk", "s1", Event("hit", "a"));
        container.AddAnimation(walk);
        var run = container.CloneAnimation(walk, "run");
        Assert.Equal(("run", "s1"), (run.AnimationName, run.SceneDirectory));
        // The clone gets its own texture array with the same textures and equal events, and the
        // test expects it not to be registered in the container under its new name.
        Assert.NotSame(walk.Textures, run.Textures);
        Assert.Equal(walk.Textures, run.Textures);
        Assert.Equal(walk.Events, run.Events);
        Assert.False(container.HasAnimation("run", "s1"));
        // Clearing empties the texture array of the registered entry but leaves its events in
        // place.
        container.ClearSerializedAnimations();
        Assert.Empty(walk.Textures);
        Assert.Single(walk.Events);
    }

    [Fact]
    public void EventLookupTakesTheLastMatchAndFrameLookupTheFirstEvent()
    {
        var first = Event("hit", "a");
        var second = Event("hit", "b");
        var third = Event("end", "b");
        var info = Info("walk", "s1", first, second, third);
        // Two events are named hit; the lookup is expected to return the later one, second, not
        // first.
        Assert.Same(second, container.FindAnimationEvent(info, "hit"));
        Assert.Null(container.FindAnimationEvent(info, "miss"));
        Assert.Same(third.Frames[0], container.FindFrame(third, "b"));
        Assert.Null(container.FindFrame(third, "a"));
        // Frame b occurs in both second and third; the lookup across events is expected to return
        // the frame from second, the first event that has it.
        Assert.Same(second.Frames[0], container.FindFrameFromEvents(info, "b"));
        Assert.Null(container.FindFrameFromEvents(info, "c"));
    }
}

public class AnimateParts
{
    readonly Animate animate;
    readonly Transform target;
    readonly List<string> finished = new List<string>();

    public AnimateParts()
    {
        Play.Empty();
        new GameObject("animate").AddComponent<Animate>();
        // The instance is read through Animate.Instance, and Finished is subscribed, so each test
        // can see which tween ids completed and in what order.
        animate = Animate.Instance;
        animate.Finished += id => finished.Add(id);
        target = new GameObject("target").transform;
    }

    [Fact]
    public void SpeedFormMovesLinearlyForOneOverSpeedSeconds()
    {
        // With a speed of 2, the move takes 1 / 2 = 0.5 s; after 0.24 s it should be at 0.24 / 0.5
        // × 10 = 4.8.
        animate.MoveTo("a", target, new Vector3(10, 0, 0), 2f);
        Play.Run("wait 0.24");
        Assert.Equal(4.8f, target.position.x, 2);
        Play.Run("wait 0.2");
        Assert.Empty(finished);
        // At 0.44 s nothing has finished yet, and at 0.54 s the target sits exactly on the end
        // point and a has finished.
        Play.Run("wait 0.1");
        Assert.Equal(new Vector3(10, 0, 0), target.position);
        Assert.Equal(new[] { "a" }, finished);
    }

    [Fact]
    public void DurationFormWaitsTheDelayTakesTheStartThenAndEases()
    {
        animate.MoveTo("b", target, new Vector3(10, 0, 0), 1f, 0.5f, Ease.EaseInQuad);
        Play.Run("wait 0.4");
        Assert.Equal(Vector3.zero, target.position);
        // The position is changed during the 0.5 s delay, and the expected 4 shows that the start
        // is taken when the delay ends: at 1 s, half the tween has passed, EaseInQuad gives 0.25,
        // and 2 + (10 − 2) × 0.25 = 4.
        target.position = new Vector3(2, 0, 0);
        Play.Run("wait 0.6");
        Assert.Equal(4f, target.position.x, 2);
        Play.Run("wait 0.6");
        Assert.Equal(10f, target.position.x, 3);
        Assert.Equal(new[] { "b" }, finished);
    }

    [Fact]
    public void ScaleAndAlphaRunBesideAMoveOnTheSameTarget()
    {
        Material material = new Material();
        animate.MoveTo("m", target, new Vector3(0, 4, 0), 1f, 0f, Ease.Linear);
        animate.ScaleTo("s", target, new Vector3(3, 3, 3), 1f, 0f, Ease.Linear);
        animate.AlphaTo("f", material, 0f, 1f, 0f, Ease.Linear);
        Play.Run("wait 0.5");
        // At 0.5 s of a linear 1 s tween, the scale from 1 to 3 is at 2 and the alpha, going to 0,
        // is at 0.5; the expected 0.5 assumes the new material starts at an alpha of 1.
        Assert.Equal(2f, target.localScale.y, 3);
        Assert.Equal(0.5f, material.color.a, 3);
        Play.Run("wait 0.6");
        Assert.Equal(new Vector3(0, 4, 0), target.position);
        Assert.Equal(new Vector3(3, 3, 3), target.localScale);
        Assert.Equal(0f, material.color.a);
        Assert.Equal(new[] { "m", "s", "f" }, finished);
    }

    [Fact]
    public void NewMoveOnTheSameTargetReplacesTheOldOneWhichNeverFinishes()
    {
        animate.MoveTo("first", target, new Vector3(10, 0, 0), 1f, 0f, Ease.Linear);
        Play.Run("wait 0.5");
        // The first move is halfway, at (5, 0), when the second starts, so the second runs from
        // (5, 0) to (5, 10) and after 0.5 s is at (5, 5).
        animate.MoveTo("second", target, new Vector3(5, 10, 0), 1f, 0f, Ease.Linear);
        Play.Run("wait 0.5");
        Assert.Equal(5f, target.position.x, 3);
        Assert.Equal(5f, target.position.y, 3);
        Play.Run("wait 1");
        Assert.Equal(new Vector3(5, 10, 0), target.position);
        Assert.Equal(new[] { "second" }, finished);
    }

    [Fact]
    public void TweensStandStillWhileTimeIsStopped()
    {
        animate.MoveTo("a", target, new Vector3(10, 0, 0), 1f);
        // With timeScale at 0, two seconds of frames move nothing; after it is set back to 1, 0.5
        // s of a 1 s move gives x = 5.
        Time.timeScale = 0;
        Play.Run("wait 2");
        Assert.Equal(Vector3.zero, target.position);
        Assert.Empty(finished);
        Time.timeScale = 1;
        Play.Run("wait 0.5");
        Assert.Equal(5f, target.position.x, 3);
    }

    [Fact]
    public void EveryEaseRunsFromZeroToOneAndBackAndElasticOvershoot()
    {
        foreach (Ease ease in Enum.GetValues(typeof(Ease)))
        {
            // Every value of Ease is checked, so a new ease added to the enum must also start at 0
            // and end at 1, within 1e-4.
            Assert.True(Math.Abs(Animate.Evaluate(ease, 0f)) < 1e-4, ease + " at 0");
            Assert.True(Math.Abs(Animate.Evaluate(ease, 1f) - 1) < 1e-4, ease + " at 1");
        }
        // The samples are 0.01 to 0.99, which leaves out the end points; elastic overshoot is
        // looked for inside the curve, where the max or min passes 1 or 0.
        float[] samples = Enumerable.Range(1, 99).Select(i => i / 100f).ToArray();
        Assert.True(Animate.Evaluate(Ease.EaseOutBack, 0.8f) > 1f);
        Assert.True(Animate.Evaluate(Ease.EaseInBack, 0.2f) < 0f);
        Assert.True(samples.Max(t => Animate.Evaluate(Ease.EaseOutElastic, t)) > 1f);
        Assert.True(samples.Min(t => Animate.Evaluate(Ease.EaseInElastic, t)) < 0f);
    }
}

// A sprite with three frames, seen by a DragObserver on the gui camera; built as a scene, so its fields are set before Awake.
public class Animation2DParts
{
    readonly Texture[] frames = { new Texture2D { name = "f0" }, new Texture2D { name = "f1" }, new Texture2D { name = "f2" } };
    readonly Animation2D sprite;

    public Animation2DParts()
    {
        Play.Empty();
        // The sprite is caught from the scene builder through this local variable, because the
        // scene is only built inside LoadLevel.
        Animation2D made = null;
        Engine.AddScene("parts_sprite", () =>
        {
            GameObject gui = new GameObject("guiCamera");
            Camera camera = gui.AddComponent<Camera>();
            camera.orthographicSize = 10;
            AnimationContainer container = gui.AddComponent<AnimationContainer>();
            container.Animations = new AnimationContainer.Animation2DEventFrameInfo[0];
            // The container holds the three frame textures under spin in parts, the same name and
            // directory the sprite is given below.
            container.AddAnimation(new AnimationContainer.Animation2DEventFrameInfo("spin", "parts") { Textures = frames, Events = new Animation2D.AnimationEvent[0] });
            DragObserver observer = gui.AddComponent<DragObserver>();
            observer.Cam = camera;
            observer.LayerMask = 1;
            observer.DoubleClickDuration = 0.3f;
            observer.LongClickDuration = 1f;
            observer.MinimumDistanceToMove = 1f;
            GameObject go = new GameObject("spin");
            go.AddComponent<Renderer>().material = new Material();
            go.transform.position = new Vector3(3, 2, 1);
            go.transform.localScale = new Vector3(2, 2, 1);
            made = go.AddComponent<Animation2D>();
            made.AnimationName = "spin";
            made.SceneDirectory = "parts";
        });
        Engine.LoadLevel("parts_sprite");
        sprite = made;
    }

    [Fact]
    public void ShowsFramesFromTheContainerAndPlaysEachOnceInOrder()
    {
        // Right after loading, the sprite already shows frame 0 from the container; SetFrame then
        // switches the material texture directly.
        Assert.Same(frames[0], sprite.renderer.material.mainTexture);
        sprite.SetFrame(2);
        Assert.Same(frames[2], sprite.renderer.material.mainTexture);
        List<Texture> shown = new List<Texture>();
        sprite.Play();
        for (int i = 0; i < 4; i++)
        {
            shown.Add(sprite.renderer.material.mainTexture);
            Play.Run("wait 0.02");
        }
        // Across the four 0.02 s waits, the frames are expected to be shown in order, and the
        // sprite then stays on the last frame rather than wrapping to f0.
        Assert.Equal(new[] { frames[0], frames[1], frames[2], frames[2] }, shown);
    }

    [Fact]
    public void TouchOnTheSpriteRaisesTouchDownWithIt()
    {
        List<Animation2D> touched = new List<Animation2D>();
        sprite.TouchDown += s => touched.Add(s);
        // A tap far from the sprite raises nothing; tap spin, placed by the host on the named
        // object, raises TouchDown once with the sprite itself.
        Play.Run("tap 100 100");
        Assert.Empty(touched);
        Play.Run("tap spin");
        Assert.Equal(new[] { sprite }, touched);
    }
}

public class CameraScrollingParts
{
    [Fact]
    public void FollowsTheTargetShiftedByTheClampedTiltTimesTheStoredSensitivity()
    {
        Play.Empty();
        // The key is spelled sensivity exactly as in PlayerPrefs; a different spelling would not
        // be read back.
        PlayerPrefs.SetFloat("sensivity", 0.8f);
        Transform target = new GameObject("target").transform;
        target.position = new Vector3(1, 0, 0);
        CameraScrolling scrolling = new GameObject("cam").AddComponent<CameraScrolling>();
        scrolling.target = target;
        scrolling.defaultDistance = -10;
        scrolling.offset = new Vector3(0, 2, 0);
        Play.Run("wait 0.02");
        // The new camera object starts at z 0, and one 0.02 s wait takes it to -0.6, 6% of the way
        // to the defaultDistance of -10.
        Assert.Equal(-0.6f, scrolling.transform.position.z, 3);
        Play.Run("wait 5");
        Assert.Equal(1f, scrolling.transform.position.x, 3);
        Assert.Equal(2f, scrolling.transform.position.y, 3);
        Assert.Equal(-10f, scrolling.transform.position.z, 3);
        // After 5 s the camera has settled at the target plus offset, (1, 2, -10); the tilt then
        // shifts only z, from -10 to -7.85 for a tilt of 0.5.
        Play.Run("tilt 0.5 0", "wait 5");
        Assert.Equal(-7.85f, scrolling.transform.position.z, 3);
        // A tilt of -3 gives -4.3, twice the 2.15 shift of 0.5 and in the other direction, which
        // matches a tilt clamped to -1.
        Play.Run("tilt -3 0", "wait 5");
        Assert.Equal(-14.3f, scrolling.transform.position.z, 3);
    }
}

public class SmallParts
{
    public SmallParts()
    {
        Play.Empty();
    }

    [Fact]
    public void SimpleAnimationBlinksAlphaEveryHalfSecond()
    {
        GUITexture texture = new GameObject("blink").AddComponent<GUITexture>();
        texture.gameObject.AddComponent<SimpleAnimation>();
        List<float> alphas = new List<float>();
        // The alpha is sampled at 0.3, 0.76, 1.26 and 1.76 s, half a second apart after the second
        // sample, and alternates between 0.344 and 1.
        foreach (string wait in new[] { "wait 0.3", "wait 0.46", "wait 0.5", "wait 0.5" })
        {
            Play.Run(wait);
            alphas.Add(texture.color.a);
        }
        Assert.Equal(new[] { 0.344f, 1f, 0.344f, 1f }, alphas);
    }

    [Theory]
    [InlineData(true)]
    [InlineData(false)]
    public void InvisibleHidesTheGuiTextureElseTheRenderer(bool hasGui)
    {
        GameObject go = new GameObject("thing");
        Renderer renderer = go.AddComponent<Renderer>();
        GUITexture texture = hasGui ? go.AddComponent<GUITexture>() : null;
        go.AddComponent<Invisible>();
        Play.Run("wait 0.02");
        Assert.Equal(hasGui, renderer.enabled);
        // The short-circuit keeps texture from being read when there is no GUITexture, since
        // texture is null in that case.
        Assert.True(!hasGui || !texture.enabled);
    }

    [Fact]
    public void SwipeShowsItsDirectionOncePerTouch()
    {
        GUIText texto = new GameObject("texto").AddComponent<GUIText>();
        new GameObject("detector").AddComponent<deteClickORslide>();
        PartsInput.Frame(PartsInput.Finger(0, TouchPhase.Began, 480, 320));
        // A 10 px move shows only iniciado; the 30 px move left then shows dir 1, so leftwards is
        // 1 and rightwards -1.
        PartsInput.Frame(PartsInput.Finger(0, TouchPhase.Moved, 470, 320));
        Assert.Equal("iniciado", texto.text);
        PartsInput.Frame(PartsInput.Finger(0, TouchPhase.Moved, 450, 320));
        Assert.Equal("moved dir: 1", texto.text);
        // actionSlide is static and is reset by hand, yet the move back to the right within the
        // same touch is expected to leave the text unchanged.
        deteClickORslide.actionSlide = false;
        PartsInput.Frame(PartsInput.Finger(0, TouchPhase.Moved, 520, 320));
        Assert.Equal("moved dir: 1", texto.text);
        PartsInput.Frame(PartsInput.Finger(0, TouchPhase.Ended, 520, 320));
        Assert.Equal("moves end", texto.text);
        deteClickORslide.actionSlide = false;
        PartsInput.Frame(PartsInput.Finger(0, TouchPhase.Began, 480, 320));
        PartsInput.Frame(PartsInput.Finger(0, TouchPhase.Moved, 520, 320));
        Assert.Equal("moved dir: -1", texto.text);
        PartsInput.Frame(PartsInput.Finger(0, TouchPhase.Canceled, 520, 320));
        // One frame with no touches follows the cancel, so the next Began is seen as a new touch.
        PartsInput.Frame();
        deteClickORslide.actionSlide = false;
        PartsInput.Frame(PartsInput.Finger(0, TouchPhase.Began, 480, 320));
        PartsInput.Frame(PartsInput.Finger(0, TouchPhase.Moved, 440, 320));
        Assert.Equal("moved dir: 1", texto.text);
    }

    [Fact]
    public void LegsAreNotFreeWhileTouchingCap()
    {
        GameObject fighter = new GameObject("fighter");
        boxing box = fighter.AddComponent<boxing>();
        // The fighter is deactivated, so only its boxing component, handed to legs_col as box,
        // takes part in the test.
        fighter.active = false;
        GameObject legs = new GameObject("legs");
        legs.AddComponent<BoxCollider>();
        legs.AddComponent<legs_col>().box = box;
        GameObject rope = new GameObject("rope");
        rope.AddComponent<BoxCollider>();
        rope.transform.position = new Vector3(0.5f, 0, 0);
        GameObject cap = new GameObject("cap");
        cap.AddComponent<BoxCollider>();
        cap.transform.position = new Vector3(5, 0, 0);
        Play.Run("wait 0.02");
        // The rope's unit box overlaps the legs at an offset of 0.5 and leaves free true; only the
        // cap moving to the same offset clears it, and moving it away sets it back.
        Assert.True(box.free);
        cap.transform.position = new Vector3(0.5f, 0, 0);
        Play.Run("wait 0.02");
        Assert.False(box.free);
        cap.transform.position = new Vector3(5, 0, 0);
        Play.Run("wait 0.02");
        Assert.True(box.free);
    }

    [Fact]
    public void StringHelperChecksEmptinessAndCutsAtAnIndex()
    {
        Assert.True(StringHelper.IsNullOrEmpty(null));
        Assert.True(StringHelper.IsNullOrEmpty(""));
        Assert.False(StringHelper.IsNullOrEmpty(" "));
        // Remove keeps the first count characters: 2 on abcdef gives ab, the full length returns
        // the whole string, and 0 gives an empty string.
        Assert.Equal("ab", StringHelper.Remove("abcdef", 2));
        Assert.Equal("abc", StringHelper.Remove("abc", 3));
        Assert.Equal("", StringHelper.Remove("abc", 0));
    }
}
