// The host's scene builders and asset loaders: what the engine loaded from the game's scenes and
// Resources folders, in its plainest form. Art and sound are blank placeholders named after their path.
using UnityEngine;

public static class Scenes
{
    /// <summary>
    /// Every fighter gets each of these clips, and Show asks each Animation about exactly these
    /// names.
    /// </summary>
    public static readonly string[] Clips = { "standing", "guard_start", "guard_loop", "left_jab", "right_jab", "left_hook", "right_hook",
        "left_super_punch", "right_super_punch", "super_power1", "super_power2", "super_power3", "avoid_left", "avoid_right",
        "walk_forward", "walk_back", "walk_left", "walk_right", "victory", "loosing_right_body" };
    /// <summary>
    /// One length for every clip added to a fighter.
    /// </summary>
    const float ClipLength = 0.5f;

    /// <summary>
    /// Each mark becomes a child named after the fighter plus the mark, so a fighter loaded as
    /// PrefPlayers/P has children PTarget, Pforward and so on up to PCap.
    /// </summary>
    static readonly string[] Marks = { "Target", "forward", "back", "left", "right", "leftFake", "rightFake", "Cap" };

    public static void Register()
    {
        // Scenes get their indexes in registration order (box_menu 0, comic_story 1, box_test 2,
        // more_games 3); Engine.LevelName reads the name back from the loaded index.
        Engine.AddScene("box_menu", BoxMenu);
        Engine.AddScene("comic_story", ComicStory);
        Engine.AddScene("box_test", BoxTest);
        Engine.AddScene("more_games", MoreGames);

        // Engine.Load hands a path to the first loader whose prefix it starts with, so
        // sounds/Menu/startSong reaches the sound loader, not the Menu/ one; a path no prefix fits
        // loads as null.
        Engine.AddLoader("sounds/", path => new AudioClip(path, 0));
        Engine.AddLoader("Menu/", path => new Texture2D { name = path });
        Engine.AddLoader("comic_story/Materials/", path => new Material { name = path });
        Engine.AddLoader("PrefPlayers/", Fighter);
        // Substring(6) strips the areny/ prefix, so areny/x gives an empty object named x.
        Engine.AddLoader("areny/", path => new GameObject(path.Substring(6)));
    }

    static GameObject MainCamera()
    {
        GameObject cam = new GameObject("Main Camera");
        // Camera.main finds a camera by this tag, and Show and Locate fall back on it.
        cam.tag = "MainCamera";
        cam.AddComponent<Camera>();
        cam.AddComponent<AudioListener>();
        return cam;
    }

    static void BoxMenu()
    {
        GameObject cam = MainCamera();
        AudioSource music = cam.AddComponent<AudioSource>();
        // The sounds/ loader gives an AudioClip, so the cast holds.
        music.clip = (AudioClip)Resources.Load("sounds/Menu/startSong");
        music.Play();
        cam.AddComponent<Menu>();
    }

    static void MoreGames()
    {
        MainCamera().AddComponent<Background>();
    }

    static void ComicStory()
    {
        GameObject cam = MainCamera();
        AudioSource muza = cam.AddComponent<AudioSource>();
        comicStory story = cam.AddComponent<comicStory>();
        cam.AddComponent<Animate>();
        // comicStory gets its sound source and background object through fields; the two GUIText
        // objects below are put in no field.
        story.muza = muza;
        new GameObject("textNormal").AddComponent<GUIText>();
        new GameObject("textBig").AddComponent<GUIText>();
        story.bkg = new GameObject("bkg");
        story.bkg.AddComponent<Renderer>();
    }

    // A fighter: every clip the scripts play, and the marks boxing finds by the fighter's name.
    static Object Fighter(string path)
    {
        // PrefPlayers/ is twelve characters, so the fighter is named by the rest of the path.
        string name = path.Substring(12);
        GameObject fighter = new GameObject(name);
        Animation animation = fighter.AddComponent<Animation>();
        foreach (string clip in Clips)
        {
            animation.AddClip(clip, ClipLength);
        }
        foreach (string mark in Marks)
        {
            GameObject child = new GameObject(name + mark);
            child.transform.parent = fighter.transform;
            if (mark == "Cap")
            {
                // Only the Cap child has a collider, so it is the one part of a fighter that the
                // engine's trigger checks see.
                child.AddComponent<BoxCollider>();
            }
        }
        return fighter;
    }

    /// <summary>
    /// Shared by Holder, Sprite and Button, which place and register things through them; BoxTest
    /// sets both before it calls any of those.
    /// </summary>
    static GameObject guiCamera;
    static AnimationContainer container;

    static void BoxTest()
    {
        GameObject cam = MainCamera();
        boxing box = cam.AddComponent<boxing>();
        gui_box gui = cam.AddComponent<gui_box>();
        cameraFollow follow = cam.AddComponent<cameraFollow>();
        cam.AddComponent<Animate>();
        container = cam.AddComponent<AnimationContainer>();
        // The container starts empty and gains one entry per Sprite call, so it must exist before
        // the first Sprite.
        container.Animations = new AnimationContainer.Animation2DEventFrameInfo[0];
        DragObserver observer = cam.AddComponent<DragObserver>();
        cam.AddComponent<GKExtension>();
        // Five separate AudioSources on the camera, one per boxing field, so each can play its own
        // clip at the same time.
        box.hit_sound = cam.AddComponent<AudioSource>();
        box.bkg_sound = cam.AddComponent<AudioSource>();
        box.otherS = cam.AddComponent<AudioSource>();
        box.crowdS = cam.AddComponent<AudioSource>();
        box.voice = cam.AddComponent<AudioSource>();
        box.gui = gui;
        box.cameraF = follow;
        follow.target = new GameObject("cameraTarget").transform;

        guiCamera = new GameObject("guiCamera");
        // Holder adds z 10 to this position, so every gui item lies at z 0, ten units in front of
        // the camera.
        guiCamera.transform.position = new Vector3(0, 100, -10);
        observer.Cam = guiCamera.AddComponent<Camera>();
        // Orthographic size 10 is half the view's height, which is where Sprite's 10 units up and
        // down come from.
        observer.Cam.orthographicSize = 10;
        // Mask 1 selects layer 0 only.
        observer.LayerMask = 1;
        observer.DoubleClickDuration = 0.3f;
        observer.LongClickDuration = 1;
        observer.MinimumDistanceToMove = 0.5f;

        GameObject buttons = new GameObject("Botones");
        foreach (string name in new[] { "1", "2", "3", "4", "guard" })
        {
            // The four numbered buttons and guard are GUITextures with empty insets, kept under
            // Botones, which boxing gets as buttons.
            Gui(name, new Rect(0, 0, 0, 0), true).transform.parent = buttons.transform;
        }
        box.buttons = buttons;
        // The joystick's inset is 160 by 160 from (20, 20), so its centre is (100, 100) and
        // Joystick divides by 80: a finger at (180, 100) gives position (1, 0).
        Gui("Joystick", new Rect(20, 20, 160, 160), true).AddComponent<Joystick>();
        box.black = new GameObject("black");
        box.black.AddComponent<Renderer>().material = new Material();

        // The number after each name is how many frames the sprite gets; vs, countDown and
        // loading_txt start inactive.
        box.vs = Sprite("vs", 1, 0, 0, false);
        box.countDown = Sprite("countDown", 4, 0, 0, false);
        box.fight = Sprite("fight", 1, 0, 0, true);
        box.superComboButton = Sprite("superComboButton", 3, 0, -7, true);
        for (int i = 0; i < 8; i++)
        {
            // Eight flashes in a row at y 6, x from -7 to 7 two apart; renaming the objects flash0
            // to flash7 leaves each AnimationName as flash.
            box.flash[i] = Sprite("flash", 3, -7 + 2 * i, 6, true);
            box.flash[i].name = "flash" + i;
        }
        gui.GuardCountLeft = Sprite("GuardCountLeft", 5, -12, 6, true);
        gui.GuardCountRight = Sprite("GuardCountRight", 5, 12, 6, true);
        gui.RoundCountLeft = Sprite("RoundCountLeft", 2, -12, 4, true);
        gui.RoundCountRight = Sprite("RoundCountRight", 2, 12, 4, true);
        gui.pause = Sprite("pause", 1, 13, 8.5f, true);
        gui.loading_txt = Sprite("loading_txt", 1, 0, -4, false);

        gui.guiAll = new GameObject("guiAll");
        gui.guiAll.transform.position = guiCamera.transform.position;
        // The bars hang at guiAll's origin, the gui camera's position; the health bars start at x
        // scale 1, the super move bars at 0.
        gui.HpBarLeft = Child(gui.guiAll, "HpBarLeft", Vector3.one);
        gui.HpBarRight = Child(gui.guiAll, "HpBarRight", Vector3.one);
        gui.SuperMoveBarLeft = Child(gui.guiAll, "SuperMoveBarLeft", new Vector3(0, 1, 1));
        gui.SuperMoveBarRight = Child(gui.guiAll, "SuperMoveBarRight", new Vector3(0, 1, 1));

        // The pause menu's buttons lie where setPause draws their textures: continue at 60% of the
        // height, main title at 40%, how-to below them.
        gui.menuGameGl = new GameObject("menuGameGl");
        Button(gui.menuGameGl, "continue", 2, 9);
        Button(gui.menuGameGl, "maintitle", -2, 13.5f);
        Button(gui.menuGameGl, "howto", -6, 9);
        // semi and the six howTo pages cover the whole screen and start hidden; the pages are
        // named howTo1 to howTo6 but stored at indexes 0 to 5.
        gui.semi = Gui("semi", new Rect(0, 0, Screen.width, Screen.height), false);
        for (int i = 0; i < 6; i++)
        {
            gui.howTo[i] = Gui("howTo" + (i + 1), new Rect(0, 0, Screen.width, Screen.height), false);
        }

        // Each counter holder is made before its sprites, which are then moved under it; combo_o
        // starts active, the two guard time holders hidden.
        gui.combo_o = Holder("combo_o", -10, -2, true);
        gui.comboCounter = Sprite("comboCounter", 10, -9, -2, true);
        gui.comboCounter10 = Sprite("comboCounter10", 10, -11, -2, true);
        gui.comboCounter.transform.parent = gui.combo_o.transform;
        gui.comboCounter10.transform.parent = gui.combo_o.transform;
        gui.guardTimeLeft_o = Holder("guardTimeLeft_o", -12, 2, false);
        gui.guardTimeLeft = Sprite("guardTimeLeft", 4, -12, 2, false);
        gui.guardTimeLeft.transform.parent = gui.guardTimeLeft_o.transform;
        gui.guardTimeRight_o = Holder("guardTimeRight_o", 12, 2, false);
        gui.guardTimeRight = Sprite("guardTimeRight", 4, 12, 2, false);
        gui.guardTimeRight.transform.parent = gui.guardTimeRight_o.transform;
    }

    // An empty object at a spot of the gui camera's view, that holds sprites and scales them.
    static GameObject Holder(string name, float x, float y, bool active)
    {
        GameObject go = new GameObject(name);
        go.active = active;
        // Camera z -10 plus 10 puts the object at z 0; x and y add to the camera's 0 and 100.
        go.transform.position = guiCamera.transform.position + new Vector3(x, y, 10);
        return go;
    }

    static GameObject Gui(string name, Rect inset, bool active)
    {
        GameObject go = new GameObject(name);
        go.AddComponent<GUITexture>().pixelInset = inset;
        go.active = active;
        return go;
    }

    static Transform Child(GameObject parent, string name, Vector3 scale)
    {
        Transform child = new GameObject(name).transform;
        child.parent = parent.transform;
        // Zero local position puts each bar at guiAll's origin; the scale is the caller's starting
        // fill.
        child.localPosition = Vector3.zero;
        child.localScale = scale;
        return child;
    }

    static void Button(GameObject menu, string tag, float y, float width)
    {
        GameObject button = new GameObject(tag);
        // Name and tag are the same string, so continue, maintitle and howto can be found either
        // way.
        button.tag = tag;
        button.transform.position = guiCamera.transform.position + new Vector3(0, y, 10);
        // The scale sets the button's size, width by 2.2 units.
        button.transform.localScale = new Vector3(width, 2.2f, 1);
        button.AddComponent<BoxCollider>();
        button.transform.parent = menu.transform;
    }

    // A sprite in the gui camera's view (x and y in its units: 15 to each side, 10 up and down),
    // with its frames in the AnimationContainer.
    static Animation2D Sprite(string name, int frames, float x, float y, bool active)
    {
        GameObject go = Holder(name, x, y, active);
        // Sprites are two units square before any parent's scale.
        go.transform.localScale = new Vector3(2, 2, 1);
        go.AddComponent<Renderer>().material = new Material();
        Animation2D sprite = go.AddComponent<Animation2D>();
        sprite.AnimationName = name;
        // The sprite's AnimationName and SceneDirectory equal the two names its container entry is
        // made with, the sprite's name and box_test.
        sprite.SceneDirectory = "box_test";
        AnimationContainer.Animation2DEventFrameInfo info = new AnimationContainer.Animation2DEventFrameInfo(name, "box_test");
        info.Textures = new Texture[frames];
        for (int i = 0; i < frames; i++)
        {
            // Frames are blank textures named name/index, such as countDown/0 to countDown/3,
            // which Show prints as the sprite's current frame.
            info.Textures[i] = new Texture2D { name = name + "/" + i };
        }
        info.Events = new Animation2D.AnimationEvent[0];
        container.AddAnimation(info);
        return sprite;
    }
}
