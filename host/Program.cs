// The start: plays the engine's part for the game's scripts. It loads a scene, then reads commands,
// one a line, and runs the frames and touches they ask for (see the README).
using System;
using System.Globalization;
using System.IO;
using System.Runtime.InteropServices;
using UnityEngine;
using Object = UnityEngine.Object;

public static class Host
{
    /// <summary>
    /// Set by the first Start only, so later Starts skip registration:
    /// NativeLibrary.SetDllImportResolver throws InvalidOperationException if one assembly is given
    /// a resolver twice.
    /// </summary>
    static bool registered;

    public static void Main(string[] args)
    {
        // With no argument the run begins in box_menu; any name given must be one that
        // Scenes.Register added.
        Start(args.Length > 0 ? args[0] : "box_menu");
        string line;
        // Each line is one command, run to its end before the next is read; the loop ends at end
        // of input or once a frame has set Engine.quit.
        while (!Engine.quit && (line = Console.ReadLine()) != null)
        {
            Run(line);
        }
    }

    public static void Start(string scene)
    {
        if (!registered)
        {
            registered = true;
            Scenes.Register();
            // Native imports in GKExtension's assembly that name "__Internal" are sent to
            // libgamekit.so beside the program; returning IntPtr.Zero for any other name leaves it
            // to the runtime's usual lookup.
            NativeLibrary.SetDllImportResolver(typeof(GKExtension).Assembly, (name, assembly, path) =>
                name == "__Internal" ? NativeLibrary.Load(Path.Combine(AppContext.BaseDirectory, "libgamekit.so")) : IntPtr.Zero);
        }
        // Reset comes first, so each Start begins with no objects, no prefs, time at zero and no
        // input, even when Start is called again in one process.
        Engine.Reset();
        Engine.LoadLevel(scene);
    }

    public static void Run(string line)
    {
        // Spaces and tabs both split words and runs of them count as one, so blank or
        // whitespace-only lines do nothing.
        string[] words = line.Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0)
        {
            return;
        }
        try
        {
            // A missing word shows up as IndexOutOfRangeException and a bad number as
            // FormatException; these, like any other exception that reaches here, are printed with
            // the line, and reading goes on.
            Command(words);
        }
        catch (Exception e)
        {
            Console.WriteLine("error: " + line + ": " + e.Message);
        }
    }

    static void Command(string[] words)
    {
        switch (words[0])
        {
            case "wait":
                // wait seconds runs round(seconds / 0.02) empty frames, so wait 1 runs 50.
                Frames(Number(words[1]));
                break;
            case "tap":
                // tap x y presses at those screen pixels, tap name at the point Locate finds;
                // either way the finger goes down in one frame and up in the next.
                Vector2 at = words.Length > 2 ? new Vector2(Number(words[1]), Number(words[2])) : Locate(words[1]);
                Frame(Finger(TouchPhase.Began, at, Vector2.zero));
                Frame(Finger(TouchPhase.Ended, at, Vector2.zero));
                break;
            case "hold":
                // hold x y seconds has four words and hold name seconds three, and the seconds are
                // always the last word: hold guard 1 gives one Began frame, 50 Stationary frames
                // and one Ended frame.
                Vector2 held = words.Length > 3 ? new Vector2(Number(words[1]), Number(words[2])) : Locate(words[1]);
                Frame(Finger(TouchPhase.Began, held, Vector2.zero));
                Frames(Number(words[words.Length - 1]), Finger(TouchPhase.Stationary, held, Vector2.zero));
                Frame(Finger(TouchPhase.Ended, held, Vector2.zero));
                break;
            case "drag":
                Drag(new Vector2(Number(words[1]), Number(words[2])), new Vector2(Number(words[3]), Number(words[4])), Number(words[5]));
                break;
            case "tilt":
                // The tilt stays until the next tilt or Reset; z is always 0.
                Engine.acceleration = new Vector3(Number(words[1]), Number(words[2]), 0);
                break;
            case "key":
                // The key is down for exactly one frame and cleared afterwards, so scripts see it
                // only during that frame.
                Engine.keys.Add(words[1]);
                Frame();
                Engine.keys.Clear();
                break;
            case "peer":
                // The number goes in as BitConverter's four bytes, in the machine's byte order.
                GKExtension.OnDataReceived(BitConverter.GetBytes(int.Parse(words[1])));
                break;
            case "pref":
                // A pref written here lasts until the next Reset, which every Start performs.
                PlayerPrefs.SetInt(words[1], int.Parse(words[2]));
                break;
            case "show":
                Show();
                break;
            default:
                Console.WriteLine("unknown command: " + words[0]);
                break;
        }
    }

    static float Number(string word)
    {
        // Invariant culture, so 0.5 parses with a dot whatever the machine's locale.
        return float.Parse(word, CultureInfo.InvariantCulture);
    }

    static Touch Finger(TouchPhase phase, Vector2 at, Vector2 delta)
    {
        // Each touch claims one frame of time and a single tap.
        return new Touch { phase = phase, position = at, deltaPosition = delta, deltaTime = Engine.FrameTime, tapCount = 1 };
    }

    static void Frame(params Touch[] touches)
    {
        // The touches exist for this one frame only; afterwards the input is empty again, so
        // nothing stays pressed between commands.
        Engine.touches = touches;
        Engine.Frame();
        Engine.touches = new Touch[0];
    }

    static void Frames(float seconds, params Touch[] touches)
    {
        // The frame count is seconds over 0.02, rounded: 0.5 gives 25 frames and less than 0.01
        // gives none; the loop stops early once a frame sets Engine.quit.
        for (int n = (int)Math.Round(seconds / Engine.FrameTime); n > 0 && !Engine.quit; n--)
        {
            Frame(touches);
        }
    }

    static void Drag(Vector2 from, Vector2 to, float seconds)
    {
        // At least one move frame, even for zero seconds. drag 0 0 100 0 0.1 makes 5 steps of (20,
        // 0): Began at (0, 0), Moved to x 20, 40, 60, 80 and 100 with delta (20, 0) each, then
        // Ended at (100, 0), seven frames in all.
        int steps = Math.Max(1, (int)Math.Round(seconds / Engine.FrameTime));
        Vector2 step = (to - from) / steps;
        Frame(Finger(TouchPhase.Began, from, Vector2.zero));
        for (int i = 1; i <= steps; i++)
        {
            Frame(Finger(TouchPhase.Moved, from + step * i, step));
        }
        Frame(Finger(TouchPhase.Ended, to, Vector2.zero));
    }

    // A GUITexture's centre, or where the gui camera (else the main camera) shows the object.
    public static Vector2 Locate(string name)
    {
        GameObject go = GameObject.Find(name);
        if (go == null)
        {
            throw new ArgumentException("no active object " + name);
        }
        if (go.guiTexture != null)
        {
            // The inset's centre alone is used, with no account of the object's transform.
            return go.guiTexture.pixelInset.center;
        }
        GameObject gui = GameObject.Find("guiCamera");
        // The gui camera, which among these scenes only box_test builds, comes first; with neither
        // camera found, the null camera throws and Run prints the error.
        Camera cam = gui != null ? gui.camera : Camera.main;
        // The screen point's z (depth) is dropped in the conversion to Vector2.
        return cam.WorldToScreenPoint(go.transform.position);
    }

    static void Show()
    {
        // Show prints one line per item and runs no frame, so calling it changes nothing in the
        // game.
        Console.WriteLine("level " + Engine.LevelName);
        foreach (GUITexture texture in Object.FindObjectsOfType(typeof(GUITexture)))
        {
            // Only enabled GUITextures are listed, while every GUIText is, with newlines turned to
            // spaces to keep each on one line.
            if (texture.enabled)
            {
                Console.WriteLine("gui " + texture.name);
            }
        }
        foreach (GUIText text in Object.FindObjectsOfType(typeof(GUIText)))
        {
            Console.WriteLine("text " + text.name + ": " + text.text.Replace('\n', ' '));
        }
        foreach (Animation2D sprite in Object.FindObjectsOfType(typeof(Animation2D)))
        {
            Texture frame = sprite.renderer.material.mainTexture;
            // A sprite's current frame is its material's main texture name, such as countDown/2
            // for a box_test sprite, or - when there is none.
            Console.WriteLine("sprite " + sprite.name + " " + (frame != null ? frame.name : "-"));
        }
        foreach (Animation animation in Object.FindObjectsOfType(typeof(Animation)))
        {
            // Only the clip names in Scenes.Clips are asked about; a playing clip outside that
            // list is never printed.
            foreach (string clip in Scenes.Clips)
            {
                if (animation.IsPlaying(clip))
                {
                    Console.WriteLine("animation " + animation.name + " " + clip);
                }
            }
        }
        foreach (AudioSource source in Object.FindObjectsOfType(typeof(AudioSource)))
        {
            if (source.isPlaying)
            {
                Console.WriteLine("sound " + source.clip.name);
            }
        }
        // Fighters are printed only in a scene with a boxing component, and each only if its field
        // is set.
        boxing match = (boxing)Object.FindObjectOfType(typeof(boxing));
        if (match != null)
        {
            Fighter(match.player);
            Fighter(match.player2);
        }
        if (Camera.main != null)
        {
            Transform cam = Camera.main.transform;
            Console.WriteLine("camera " + Numbers(cam.position) + " angles " + Numbers(cam.eulerAngles) + " fov " + Text(Camera.main.fieldOfView));
        }
        gui_box gui = (gui_box)Object.FindObjectOfType(typeof(gui_box));
        if (gui != null)
        {
            // Each bar's fill is its x scale, so the super move bars read 0 as box_test builds
            // them.
            Bar("HpBarLeft", gui.HpBarLeft);
            Bar("HpBarRight", gui.HpBarRight);
            Bar("SuperMoveBarLeft", gui.SuperMoveBarLeft);
            Bar("SuperMoveBarRight", gui.SuperMoveBarRight);
        }
    }

    static void Fighter(GameObject fighter)
    {
        if (fighter != null)
        {
            Console.WriteLine("fighter " + fighter.name + " " + Numbers(fighter.transform.position));
        }
    }

    static void Bar(string name, Transform bar)
    {
        if (bar != null)
        {
            Console.WriteLine("bar " + name + " " + Text(bar.localScale.x));
        }
    }

    static string Numbers(Vector3 v)
    {
        return Text(v.x) + " " + Text(v.y) + " " + Text(v.z);
    }

    static string Text(float number)
    {
        // Up to two decimals and no trailing zeros: 2 prints 2 and 0.333 prints 0.33, on every
        // locale.
        return number.ToString("0.##", CultureInfo.InvariantCulture);
    }
}
