/*
 * Runs one boxing fight scene. Start reads sound, mode and character choices from boxMenu, loads
 * the arena and both fighter prefabs from Resources, places them, and lays out the touch buttons.
 * FixedUpdate then polls touches, joystick, keys and accelerometer to drive player one's punches,
 * guard, dodges and walking, each gated by gameStart and a set of lock flags. Player two is moved
 * either by the player2HitCor coroutine in single player, or by 4-byte integer codes received
 * through GKExtension, and local actions are broadcast with Send under the same codes. Coroutines
 * timed by animation clip lengths return fighters to "standing" and count round wins, while
 * anim_finished chains the fade, countdown and next-round steps by Animate id.
 */
using UnityEngine;
using System;
using System.Collections;

public class boxing : MonoBehaviour {

    /// <summary>
    /// Start overwrites this with the gui_box component on the main camera, so a value set in the
    /// inspector is not kept.
    /// </summary>
    public gui_box gui;
    public cameraFollow cameraF;
    public AudioSource hit_sound;
    /// <summary>
    /// Index 0 holds the face impact clip and index 1 the body impact clip, both loaded in Start;
    /// hit_s picks between them by number.
    /// </summary>
    private AudioClip[] fight_clip = new AudioClip[2];
    public AudioSource bkg_sound;
    public AudioSource otherS;
    public AudioSource crowdS;
    public AudioSource voice;
    /// <summary>
    /// Indexed by boxMenu.Num() when fighting the campaign opponents, and by 0 in the other modes,
    /// so Num() has to stay within 0..9 or the lookup throws.
    /// </summary>
    string[] battleBkgSoundStr = { "battle_1", "battle_2", "battle_3", "battle_4", "battle_5", "battle_6", "battle_2", "battle_3", "battle_7", "battle_7" };
    /// <summary>
    /// The same names serve both languages; only the folder passed to Resources.Load changes with
    /// boxMenu.Language(). Index 9 is used in the versus-computer mode, Num() in the campaign.
    /// </summary>
    string[] voicesEngIntroStr = { "intro_0", "intro_1", "intro_2", "intro_3", "intro_4", "intro_1", "intro_2", "intro_5", "intro_6", "intro_7" };
    /// <summary>
    /// Filled in Start with "0a".."22a" or "0b".."22b" by language; Talk picks one of these 23
    /// names at random.
    /// </summary>
    string[] voicesEngGameStr = new string[23];

    bool typeAttack;
    bool typeAttackLeft;

    public GameObject player;
    public GameObject player2;
    /// <summary>
    /// Filled in Start by GameObject.Find on the fighter name plus a suffix. Entries 0, 1, 4 and 5
    /// are placed by ustaw_kierunki, while 2 and 3 are recomputed from 4 and 5 by ustawKierunki2;
    /// move and stopEndMove walk the fighter to these positions.
    /// </summary>
    public GameObject[] kierunekPlayer = new GameObject[6]; //0 forward, 1 back, 2 left, 3 right, 4 leftFake, 5 rightFake
    public GameObject[] kierunekPlayer2 = new GameObject[6]; //0 forward, 1 back, 2 left, 3 right, 4 leftFake, 5 rightFake
    public string actualAnim;
    public string actualAnim2;

    /// <summary>
    /// Copies of the button textures' pixelInset taken once in Start; offense and defense test
    /// touch positions against them as screen pixels, so moving a texture later does not move its
    /// hit area.
    /// </summary>
    Rect left_attack, right_attack, left_hook, right_hook, left_def, right_def;

    GUIText gtx1;
    GUIText gtx2;
    GUIText gtx3;
    GUIText gtx4;
    GUIText gtx5;
    GUIText gtx6;
    GUITexture gobj1, gobj2, gobj3, gobj4, gobj5, gobj6;
    public GameObject buttons;

    public GameObject colliderNogiPl1;
    public GameObject colliderNogiPl2;

    /// <summary>
    /// Refreshed from Input.touchCount partway through FixedUpdate, so the dodge, unlock and
    /// guard-release checks above that point see the previous step's count, while offense and
    /// defense below it see the current one.
    /// </summary>
    int touchesCount = 0;
    /// <summary>
    /// Gate for starting a punch or a move. It is cleared while a strike or walk plays and set
    /// again by endPunch, endMove, stopEndPunch, or by hit_unlock once the screen is released.
    /// </summary>
    bool czy_hit = true;
    float clipLength;
    public float clipLength2;
    bool czy_uniki = true;
    /// <summary>
    /// Deferred re-enable: FixedUpdate turns it into czy_hit = true only when no finger is down, so
    /// a finger still held after a super punch or a walk cannot fire the next strike straight away.
    /// </summary>
    bool hit_unlock = false;
    /// <summary>
    /// While true, the next frame with a finger on an attack button stores the press start in
    /// timeHitZero; it is cleared there and set again when a strike ends.
    /// </summary>
    bool saveTime = true;
    public bool free = true;
    /// <summary>
    /// Start time of the current attack press; timeHit minus this gives the hold duration that
    /// offense uses to pick a jab, a cancel or nothing.
    /// </summary>
    float timeHitZero;
    /// <summary>
    /// Set to Time.time in every FixedUpdate before offense runs, so it always holds the current
    /// step's time.
    /// </summary>
    float timeHit;

    /// <summary>
    /// True from the guard press until FixedUpdate sees no finger on screen; defense ignores
    /// further guard presses while it is set.
    /// </summary>
    bool block = false;

    Vector3 playerPos = new Vector3(0f, 0f, 0f);
    Vector3 playerPos2 = new Vector3(0f, 0f, 0f);
    public TextMesh[] hp = new TextMesh[2];
    /// <summary>
    /// show_hp displays these values minus one, so a stored 10 shows as 9.
    /// </summary>
    public int[] hp_hit = new int[2];

    /// <summary>
    /// Cleared by endDmg when player two's current clip ends.
    /// </summary>
    public bool dostal = false;

    float playerRot;
    Ray ray;

    /// <summary>
    /// Used only in Start for the walk-in placement; rounds start from poz_start once the fade-in
    /// finishes.
    /// </summary>
    Vector3 pl1PosStart = new Vector3(-0.87f, 0.72f, -0.86f);
    Vector3 pl2PosStart = new Vector3(0.82f, 0.72f, 0.85f);
    /// <summary>
    /// Round start positions. In multiplayer the device whose Master() is 2 swaps them, so on both
    /// devices the master's own fighter stands on poz_start[0] and the other device's fighter on
    /// poz_start[1].
    /// </summary>
    Vector3[] poz_start = new Vector3[] { new Vector3(-0.11f, 0.72f, -0.08f), new Vector3(0.21f, 0.72f, 0.1f) };

    public string pla1Name;
    public string pla2Name;

	/// <summary>
	/// Static, so it is shared with other scripts and survives scene reloads. It is false during
	/// intros, countdowns and after a knockout, set true at the end of odliczanie, and toggled by
	/// pause; FixedUpdate skips all fight input while it is false.
	/// </summary>
	public static bool gameStart = false;
	/// <summary>
	/// Indexed by pl1Num and pl2Num. Each entry is both the prefab name under PrefPlayers and the
	/// prefix used to find the fighter's Target, direction markers and Cap collider, so the ten
	/// indices 0..9 are the only valid character numbers.
	/// </summary>
	string[] playersString = new string[]{"Mex", "Jap", "Ger", "Eng", "Usw", "Usb", "Bra", "Rus", "Ita", "Php"};
	public GameObject black;
	public GameObject playersPic_o;
	public Animation2D vs, countDown;
	public GameObject playerTarget, player2Target;
	public Animation2D superComboButton;
	public Animation2D fight;

	/// <summary>
	/// winPlayer and winPlayer2 only mark a knockout; the round is counted when endPunch or endDmg
	/// next finishes, and a count of 2 for either side ends the match in nextRound.
	/// </summary>
	public bool winPlayer = false;
	public int winRoundPlayer = 0;
	public int winRoundPlayer2 = 0;
	public bool winPlayer2 = false;
	
	public int pl1Num, pl2Num;
	/// <summary>
	/// True when boxMenu.multi() is 2; it switches player two from the local opponent coroutines to
	/// received codes and turns Send on.
	/// </summary>
	bool Multi = false;
	public bool gameMaster = false;
	public int randArena = 0;

	int randFlash;
	public int randomVoice;
	public Animation2D[] flash = new Animation2D[8];

	/// <summary>
	/// multiReady is set when the local fade-in ends and multiReady2 when the peer sends 99;
	/// FixedUpdate starts the countdown only once both are true. koniec stops endPunch from
	/// counting the same knockout twice and is reset by nextRound.
	/// </summary>
	bool multiReady = false, multiReady2 = false, koniec = false;
	public bool pl1GuardState = false, pl2GuardState = false;

    byte[] buffer;

    /// <summary>
    /// Adds Time.deltaTime for every step a finger rests on an attack button; once it reaches 0.9
    /// with a stationary touch a super punch fires and it drops back to 0.
    /// </summary>
    float pressed = 0;
    /// <summary>
    /// pl2RuszaSie is true while player two's walk tween runs and blocks both move() and
    /// player2Move until the "walk2" or "walkback" callback clears it.
    /// </summary>
    bool pl2RuszaSie = false, czy_move = false, sprawdz_end_touch = false;
    int randomHit;
    float randomTime;
    /// <summary>
    /// Per-direction permissions indexed like kierunekPlayer 0..3 (forward, back, left, right);
    /// Start sets all four true, and moveArrow and stopEndMove skip a direction whose flag is
    /// false.
    /// </summary>
    public bool[] czyMoznaKierunek = new bool[4];
    public bool[] czyMoznaKierunek2 = new bool[4];
    bool pl1Stoi = false, test_move = false;
    bool multiFirst;
    /// <summary>
    /// Passed to Animate.MoveTo as the timing arguments for both fighters' step tweens.
    /// </summary>
    float speed = 0.18f;
    float delay = 0.01f;
    public Animation2D[] playersPic = new Animation2D[2];
    bool czyTalk = true;
    Vector3 posPl = new Vector3(0f, 0f, 0f);
    Vector3 posPl2 = new Vector3(0f, 0f, 0f);
    Vector3 vecRotate = new Vector3(0f, 0f, 0f);
    public bool moznaGuardPl1 = true;
    public bool moznaGuardPl2 = true;
    Vector3 direction2 = new Vector3(0f, 0f, 0f);
    Vector3 rayPos2 = new Vector3(0f, 0f, 0f);
    Vector3 direction = new Vector3(0f, 0f, 0f);
    Vector3 rayPos = new Vector3(0f, 0f, 0f);
    /// <summary>
    /// "pusty" is the no-move sentinel for moveEvent. moveEventLoop remembers the last walk so
    /// stopEndMove can repeat it while the stick is held.
    /// </summary>
    string moveEventLoop = "pusty";
    string moveEvent = "pusty";
    Vector3 vecMoveFinger = new Vector3(0f, 0f, 0f);
    /// <summary>
    /// Indices 0..3 match the folded random values drawn in player2HitCor.
    /// </summary>
    string[] player2Hits = new string[] { "left_hook", "left_jab", "right_hook", "right_jab" };

    /// <summary>
    /// Any peer disconnect during the fight returns to the menu scene.
    /// </summary>
    private void peerDisconnected(string disc)
    {
        Application.LoadLevel("box_menu");
    }

    /// <summary>
    /// Tells the peer with code 500 that this side is leaving; the peer hides its multiplayer GUI
    /// and starts loading.
    /// </summary>
    void OnApplicationQuit()
    {
        if (Multi)
        {
            Send(500);
        }
    }

    // Use this for initialization
    void Start () {
        // Registered before anything else so a disconnect during setup is already handled.
        GKExtension.Instance.PeerDisconnected += new PeerEventHandler(peerDisconnected);

        fight_clip[0] = Resources.Load("sounds/gameSounds/fight_clip/face_impact") as AudioClip;
        fight_clip[1] = Resources.Load("sounds/gameSounds/fight_clip/body_impact") as AudioClip;

        crowdS.clip = Resources.Load("sounds/gameSounds/crowd/Crowd_2") as AudioClip;

        // Each SoundsPrefs key works as a switch: 1 mutes the source and 0 sets its default level,
        // while any other value leaves the inspector volume in place. Key "0" controls both the
        // effect and the hit sources.
        if (boxMenu.SoundsPrefs("1") == 1)
        {
            voice.volume = 0;
        }
        if (boxMenu.SoundsPrefs("1") == 0)
        {
            voice.volume = 0.5f;
        }

        if (boxMenu.SoundsPrefs("2") == 1)
        {
            bkg_sound.volume = 0;
        }
        if (boxMenu.SoundsPrefs("2") == 0)
        {
            bkg_sound.volume = 1;
        }

        if (boxMenu.SoundsPrefs("3") == 1)
        {
            crowdS.volume = 0;
        }
        if (boxMenu.SoundsPrefs("3") == 0)
        {
            crowdS.volume = 0.5f;
        }

        if (boxMenu.SoundsPrefs("0") == 1)
        {
            otherS.volume = 0;
            hit_sound.volume = 0;
        }
        if (boxMenu.SoundsPrefs("0") == 0)
        {
            otherS.volume = 0.5f;
            hit_sound.volume = 1;
        }

        // Master() reads PlayerPrefs, whose default is 0, so a device that never stored a role is
        // not the master and also falls through the Master()==1 and Master()==2 placement
        // branches.
        if (Master() == 1)
        {
            gameMaster = true;
        }
        else
        {
            gameMaster = false;
        }

        GKExtension.Instance.DataReceived += new DataReceivedHandler(Instance_DataReceived);

        // Multiplayer always uses arena 1 and the first music track and loads no intro voice; the
        // single-player modes below also choose an intro voice clip for firstCor.
        if (boxMenu.multi() == 2)
        {
            Multi = true;
            randArena = 0;
            bkg_sound.clip = Resources.Load("sounds/gameSounds/battleBkgSound/" + battleBkgSoundStr[0]) as AudioClip;
        }
        else if (boxMenu.multi() != 2)
        {
            Multi = false;
            Debug.Log(boxMenu.czyVs());
            // Versus-computer mode uses a fixed arena index 1 and intro voice index 9.
            if (boxMenu.czyVs() == 1)
            {
                Debug.Log("vs pc");
                randArena = 1;
                bkg_sound.clip = Resources.Load("sounds/gameSounds/battleBkgSound/" + battleBkgSoundStr[0]) as AudioClip;
                if (boxMenu.Language() == 0)
                {
                    voice.clip = Resources.Load("sounds/gameSounds/voicesEngIntro/" + voicesEngIntroStr[9]) as AudioClip;
                }
                else if (boxMenu.Language() == 1)
                {
                    voice.clip = Resources.Load("sounds/gameSounds/voicesEspIntro/" + voicesEngIntroStr[9]) as AudioClip;
                }
            }
            // Campaign mode maps the opponent slot to one of five arenas; for example Num() 4
            // gives randArena 0, which loads "areny/arena1". A Num() outside 0..8 keeps the
            // randArena value from the field.
            if (boxMenu.czyVs() == 0)
            {
                Debug.Log("vs his");
                switch(boxMenu.Num())
                {
                    case 8:
                        randArena = 2;
                        break;
                    case 0:
                        randArena = 4;
                        break;
                    case 1:
                        randArena = 1;
                        break;
                    case 2:
                        randArena = 3;
                        break;
                    case 3:
                        randArena = 2;
                        break;
                    case 4:
                        randArena = 0;
                        break;
                    case 5:
                        randArena = 2;
                        break;
                    case 6:
                        randArena = 3;
                        break;
                    case 7:
                        randArena = 1;
                        break;
                }
                // Music and intro voice are both indexed directly by Num(), so Num() 9 picks the
                // last track and voice while keeping randArena from the field.
                bkg_sound.clip = Resources.Load("sounds/gameSounds/battleBkgSound/" + battleBkgSoundStr[boxMenu.Num()]) as AudioClip;
                if (boxMenu.Language() == 0)
                {
                    voice.clip = Resources.Load("sounds/gameSounds/voicesEngIntro/" + voicesEngIntroStr[boxMenu.Num()]) as AudioClip;
                }
                else if (boxMenu.Language() == 1)
                {
                    voice.clip = Resources.Load("sounds/gameSounds/voicesEspIntro/" + voicesEngIntroStr[boxMenu.Num()]) as AudioClip;
                }
            }
        }
        
        // Arena resources are numbered from 1, hence the +1.
        Instantiate(Resources.Load("areny/arena"+(randArena+1)));

        pl1Num = boxMenu.playerNum();
        pl2Num = boxMenu.OpponentNum();

        // StateGame 0 is moved to 1 here; other states are left as they are.
        if (boxMenu.StateGame() == 0)
        {
            boxMenu.StateGame(1);
        }

        // All eight flash objects start hidden; flash_cor shows them one at a time.
        for (int i = 0; i < 8; i++)
        {
            flash[i].gameObject.SetActiveRecursively(false);
        }

        // Suffix "a" is used for language 0 and "b" for language 1, so with language 1 entry 5
        // becomes "5b"; any other language leaves the entries null.
        for (int i = 0; i < voicesEngGameStr.Length; i++)
        {
            if (boxMenu.Language() == 0)
            {
                voicesEngGameStr[i] = i + "a";
            }
            if (boxMenu.Language() == 1)
            {
                voicesEngGameStr[i] = i + "b";
            }
        }

        for (int i = 0; i < 4; i++)
        {
            czyMoznaKierunek[i] = true;
            czyMoznaKierunek2[i] = true;
        }
		fight.gameObject.SetActiveRecursively(false);
		superComboButton.TouchDown += this.klik_superComboButton;
		superComboButton.gameObject.SetActiveRecursively (false);
		
        // The component on the main camera replaces the inspector reference before any other use
        // of gui.
        gui = (gui_box) Camera.main.GetComponent(typeof(gui_box));

        // The black overlay starts fully transparent; the fades with ids "black_bkg_in",
        // "black_bkg_out", "black_bkg_in_Victory" and "black_bkg_outNewRound" drive the scene flow
        // through anim_finished.
        black.renderer.material.color = new Color(0f, 0f, 0f, 0f);

        // The player's own character is always "player" and the opponent "player2", whatever side
        // of the ring they start on.
        player = (GameObject) Instantiate(Resources.Load("PrefPlayers/" + playersString[pl1Num]));
        player2 = (GameObject) Instantiate(Resources.Load("PrefPlayers/" + playersString[pl2Num]));
        cameraF.player1 = player;
        cameraF.player2 = player2;
		cameraF.startt ();

        // Renaming drops the "(Clone)" suffix Unity adds on Instantiate, so pla1Name and pla2Name
        // match the Find prefixes and the "Cap" collider names compared in the raycast checks and
        // in show_hp.
        player.gameObject.name = playersString[pl1Num];
        player2.gameObject.name = playersString[pl2Num];
        pla1Name = player.gameObject.name;
        pla2Name = player2.gameObject.name;

        // These targets are what the fighters LookAt every step and what ustawKierunki2 measures
        // against, so each prefab must contain a child named with this suffix.
        playerTarget = GameObject.Find(pla1Name+"Target");
        player2Target = GameObject.Find(pla2Name+"Target");

        // Single player always puts the local fighter on the first start spot; in multiplayer only
        // the master does, and the other device mirrors it so both screens agree.
        if (boxMenu.multi() != 2)
        {
            player.gameObject.transform.position = pl1PosStart;
            player2.gameObject.transform.position = pl2PosStart;
        }
        if (boxMenu.multi() == 2)
        {
            if (Master() == 2)
            {
                player2.gameObject.transform.position = pl1PosStart;
                player.gameObject.transform.position = pl2PosStart;
            }
            if (Master() == 1)
            {
                player.gameObject.transform.position = pl1PosStart;
                player2.gameObject.transform.position = pl2PosStart;
            }
        }

        // Direction markers come from the scene by name; a missing one leaves a null entry that
        // ustaw_kierunki will hit first.
        kierunekPlayer[0] = GameObject.Find(pla1Name + "forward");
        kierunekPlayer[1] = GameObject.Find(pla1Name + "back");
        kierunekPlayer[2] = GameObject.Find(pla1Name + "left");
        kierunekPlayer[3] = GameObject.Find(pla1Name + "right");
        kierunekPlayer[4] = GameObject.Find(pla1Name + "leftFake");
        kierunekPlayer[5] = GameObject.Find(pla1Name + "rightFake");

        kierunekPlayer2[0] = GameObject.Find(pla2Name + "forward");
        kierunekPlayer2[1] = GameObject.Find(pla2Name + "back");
        kierunekPlayer2[2] = GameObject.Find(pla2Name + "left");
        kierunekPlayer2[3] = GameObject.Find(pla2Name + "right");
        kierunekPlayer2[4] = GameObject.Find(pla2Name + "leftFake");
        kierunekPlayer2[5] = GameObject.Find(pla2Name + "rightFake");

        Debug.Log(kierunekPlayer2[0]);
        // The "Cap" objects are the leg colliders that sprawdzPozycje and player2Move look for
        // with a 0.3-unit raycast to decide whether the opponent is already in reach.
        colliderNogiPl1 = GameObject.Find(pla1Name + "Cap");
        colliderNogiPl2 = GameObject.Find(pla2Name + "Cap");

        ustaw_kierunki();

        //Nadanie trybu animacjom
        player2.animation["standing"].wrapMode = WrapMode.Loop;
        player.animation["standing"].wrapMode = WrapMode.Loop;
        player.animation["guard_loop"].wrapMode = WrapMode.Loop;
        player2.animation["guard_loop"].wrapMode = WrapMode.Loop;

        //Rozpoczecie gry i dziwieki
        Animate.Instance.Finished += this.anim_finished;

        // Multiplayer skips the intro talk: testSpeed starts the music and camera right away,
        // while single player waits for firstCor.
        if (Multi)
        {
            testSpeed();
        }
        if (!Multi)
        {
            FirstTalkStart();
        }
        // Starts the crowd loop; oklaski acts only on value 2.
        oklaski(2);
        StartCoroutine(flash_cor());

        //ustaw pola dotykowe
		float screenWidth = Screen.width;
		float buttonWidthPom = 0, buttonHeightPom = 0;
		if(Screen.width < 960){
			buttonWidthPom = ManagerMenu.getSizeW(13);
			buttonHeightPom = ManagerMenu.getSizeW(13);
		}else{
			buttonWidthPom = ManagerMenu.getSizeW(13);
			buttonHeightPom = ManagerMenu.getSizeW(13);
		}
		// Button sizes come from ManagerMenu.getSizeW(13), called b here. For a 960-pixel-wide
		// screen with b = 100 and a gap getSizeW(3) of 20, right_attack sits at (810, 100),
		// right_hook at (860, 0), left_hook at (740, 0) and left_attack at (690, 100).
		gobj1 = buttons.transform.FindChild("1").guiTexture;
		gobj1.pixelInset = new Rect(	screenWidth - buttonWidthPom - (buttonWidthPom/2)
		                            , buttonWidthPom
		                            , buttonWidthPom
		                            , buttonHeightPom);
		right_attack = gobj1.pixelInset;

		gobj2 = buttons.transform.FindChild("2").guiTexture;
		gobj2.pixelInset = new Rect(	screenWidth - buttonWidthPom
		                            , 0
		                            , buttonWidthPom
		                            , buttonHeightPom);
        right_hook = gobj2.pixelInset;

		gobj3 = buttons.transform.FindChild("3").guiTexture;
		gobj3.pixelInset = new Rect(	screenWidth - buttonWidthPom - buttonWidthPom - ManagerMenu.getSizeW(3)
		                            , 0
		                            , buttonWidthPom
		                            , buttonHeightPom);
        left_hook = gobj3.pixelInset;

		gobj4 = buttons.transform.FindChild("4").guiTexture;
		gobj4.pixelInset = new Rect(	screenWidth - buttonWidthPom - (buttonWidthPom/2) - buttonWidthPom - ManagerMenu.getSizeW(3)
		                            , buttonWidthPom
		                            , buttonWidthPom
		                            , buttonHeightPom);
        left_attack = gobj4.pixelInset;

		gobj5 = buttons.transform.FindChild("guard").guiTexture;
		// The guard button sits on the left edge, 2.5 button widths up, so with b = 100 its rect
		// starts at (0, 250).
		gobj5.pixelInset = new Rect(0, buttonWidthPom*2 + (buttonWidthPom/2), buttonWidthPom, buttonHeightPom);
		left_def = gobj5.pixelInset;
    }

    /// <summary>
    /// Used by the 501 and 502 codes and by other scripts; the audio listener is switched off with
    /// the fight so a pause also silences the scene.
    /// </summary>
    public static void pause(bool stan)
    {
        if (stan)
        {
            boxing.gameStart = false;
            Camera.mainCamera.GetComponent<AudioListener>().enabled = false;
        }
        if (!stan)
        {
            boxing.gameStart = true;
            Camera.mainCamera.GetComponent<AudioListener>().enabled = true;
        }
    }

    public static void Master(int stan)
    {
        PlayerPrefs.SetInt("Master", stan);
    }

    /// <summary>
    /// Returns 1 on the master device and 2 on the other; the value is written elsewhere through
    /// Master(int) before the scene loads.
    /// </summary>
    public static int Master()
    {
        return PlayerPrefs.GetInt("Master");
    }

    void testSpeed() {
        bkg_sound.Play();
        cameraF.fight = true;
        cameraF.startTest();
        StartCoroutine(ukryjFoto());
    }

    /// <summary>
    /// Runs for the life of the scene: every 0.23 s one of the eight flashes, chosen with
    /// Random.Range(0, 8) so index 7 is the highest, is shown for 0.02 s.
    /// </summary>
    IEnumerator flash_cor() {
        while(true){
            randFlash = UnityEngine.Random.Range(0, 8);
            flash[randFlash].gameObject.SetActiveRecursively(true);
            flash[randFlash].Play();
            yield return new WaitForSeconds(0.02f);
            flash[randFlash].gameObject.SetActiveRecursively(false);
            yield return new WaitForSeconds(0.21f);
        }
    }

    void oklaski(int rodzaj)
    {
        if (rodzaj == 2)
        {
            crowdS.loop = true;
            crowdS.Play();
        }
    }
    IEnumerator oklaskiKonczy()
    {
        yield return new WaitForSeconds(crowdS.clip.length);
        oklaski(1);
    }

    /// <summary>
    /// Waits 2 s, then starts the music and intro voice and passes the voice length to the camera
    /// so its intro shot lasts as long as the talk.
    /// </summary>
    IEnumerator firstCor()
    {
        yield return new WaitForSeconds(2);
        bkg_sound.Play();
        StartCoroutine(ukryjFoto());
        voice.Play();
        float czas = voice.clip.length;
        cameraF.startFirstTalk(czas);
    }

    void FirstTalkStart()
    {
        StartCoroutine(firstCor());
    }

    /// <summary>
    /// Random.Range(0, 34) yields 0..33 and only values below 23 play, so about two calls in three
    /// speak. czyTalk blocks overlapping lines until voiceStop has waited out the clip.
    /// </summary>
    public void Talk()
    {
        if (czyTalk)
        {
            randomVoice = UnityEngine.Random.Range(0, 34);
            if (randomVoice < 23)
            {
                if (boxMenu.Language() == 0)
                {
                    voice.clip = Resources.Load("sounds/gameSounds/voices/" + voicesEngGameStr[randomVoice]) as AudioClip;
                }
                else if (boxMenu.Language() == 1)
                {
                    voice.clip = Resources.Load("sounds/gameSounds/voices/esp/" + voicesEngGameStr[randomVoice]) as AudioClip;
                }
                voice.Play();
                czyTalk = false;
                StartCoroutine("voiceStop");
            }
        }
    }

    IEnumerator voiceStop()
    {
        yield return new WaitForSeconds(voice.clip.length);
        czyTalk = true;
    }

    /// <summary>
    /// Reached when a victory fade-out ends. A match is best of three: while neither side has 2
    /// round wins the fighters are reset for the next round, otherwise the match ends.
    /// </summary>
    public void nextRound()
    {
        if (Multi)
        {
            // Multiplayer resets only the shared state; either side reaching 2 wins starts loading
            // and tells the peer with 500.
            if (winRoundPlayer < 2 && winRoundPlayer2 < 2)
            {
                koniec = false;
                winPlayer = false;
                winPlayer2 = false;
                gui.restartBars();
                gui.ShowRoundCount();
                actualAnim = "standing";
                actualAnim2 = "standing";
                player.animation.Play(actualAnim);
                player2.animation.Play(actualAnim2);
                if (Master() == 2)
                {
                    player.transform.position = poz_start[1];
                    player2.transform.position = poz_start[0];
                }
                if (Master() == 1)
                {
                    player.transform.position = poz_start[0];
                    player2.transform.position = poz_start[1];
                }
                cameraF.winShow = false;
                cameraF.fight = true;
                cameraF.newRound();
                black.SetActiveRecursively(true);
                Animate.Instance.AlphaTo("black_bkg_outNewRound", black.renderer.material, 0f, 0.4f, 0.01f, Ease.EaseInCubic);
            }
            else if (winRoundPlayer >= 2)
            {
                startLoading();
                Send(500);
            }
            else if (winRoundPlayer2 >= 2)
            {
                startLoading();
                Send(500);
            }
            else
            {
                Application.LoadLevel(Application.loadedLevel);
            }
        }
        if (!Multi)
        {

            if (winRoundPlayer < 2 && winRoundPlayer2 < 2)
            {
                // Single player also stops the opponent's strike, guard and damage coroutines so
                // none fire during the new countdown.
                StopCoroutine("corDmg");

                StopCoroutine("player2HitCor");
                StopCoroutine("player2Guard");
             
                koniec = false;
                winPlayer = false;
                winPlayer2 = false;
                gui.restartBars();
                gui.ShowRoundCount();
                actualAnim = "standing";
                actualAnim2 = "standing";
                player.animation.Play(actualAnim);
                player2.animation.Play(actualAnim2);
                player.transform.position = poz_start[0];
                player2.transform.position = poz_start[1];
                cameraF.winShow = false;
                cameraF.fight = true;
                cameraF.newRound();
                black.SetActiveRecursively(true);
                Animate.Instance.AlphaTo("black_bkg_outNewRound", black.renderer.material, 0f, 0.4f, 0.01f, Ease.EaseInCubic);
            }
            else if (winRoundPlayer >= 2)
            {
                if (boxMenu.czyVs() == 0)
                {
                    // Campaign win: advance the stage and the opponent, skipping the player's own
                    // character. With playerNum 3 and OpponentNum 2, the opponent becomes 3,
                    // matches the player, and moves on to 4 before the scene reloads.
                    boxMenu.Num(boxMenu.Num() + 1);
                    if (boxMenu.OpponentNum() < 9)
                    {
                        boxMenu.OpponentNum(boxMenu.OpponentNum() + 1);
                        if (boxMenu.OpponentNum() == boxMenu.playerNum())
                        {
                            if (boxMenu.playerNum() != 9)
                            {
                                boxMenu.OpponentNum(boxMenu.OpponentNum() + 1);
                            }
                            else if (boxMenu.playerNum() == 9)
                            {
                                // A player using character 9 who reaches opponent 9 has beaten
                                // everyone, so the outro comic is shown instead of a fight against
                                // the same character.
                                comicStory.IntroOutro(1);
                                Application.LoadLevel("comic_story");
                                return;
                            }
                        }
                        Application.LoadLevel(Application.loadedLevel);
                    }
                    else if (boxMenu.OpponentNum() == 9)
                    {
                        // Opponent 9 was already the last one, so winning here ends the campaign
                        // with the outro comic.
                        comicStory.IntroOutro(1);
                        Application.LoadLevel("comic_story");
                    }
                }
                if (boxMenu.czyVs() == 1)
                {
                    startLoading();
                }
            }
            else
            {
                // Player two won the match, so the same fight restarts from the beginning.
                Application.LoadLevel(Application.loadedLevel);
            }
        }
    }

    /// <summary>
    /// Works from the on-screen button or the Space key (called with null). In single player it is
    /// refused while the computer's fighter is in a super move, so two supers never overlap.
    /// </summary>
    public void klik_superComboButton(Animation2D Source)
    {
        if (gameStart && gui.moznaSuperMove)
        {
            if (Multi || (!Multi &&  (actualAnim2 != "super_power1" && actualAnim2 != "super_power2" && actualAnim2 != "super_power3")))
            {
                StopCoroutine("endPunch");
                player.animation.Stop();
                // The super move name maps to codes 80, 81 and 82, which the peer turns back into
                // the same animation.
                if (gui.superMoveName == "super_power1")
                {
                    Send(80);
                }
                else if (gui.superMoveName == "super_power2")
                {
                    Send(81);
                }
                else if (gui.superMoveName == "super_power3")
                {
                    Send(82);
                }
                actualAnim = gui.superMoveName;
                player.animation.Play(actualAnim);
                StartCoroutine("endPunch");
                // Clears czy_hit and spends the super bar; endPunch restores hitting when the clip
                // ends.
                czy_hit = false;
                gui.moznaSuperMove = false;
                gui.reset_left = true;
                gui.showSuperMoveBarLeft();
            }
        }
    }

    public void MoveZeroPl1()
    {
        posPl = player.transform.position;
        Animate.Instance.MoveTo("aa", player.transform, posPl, 20f);
    }

    public void MoveZeroPl2()
    {
        posPl2 = player2.transform.position;
        Animate.Instance.MoveTo("bb", player2.transform, posPl2, 20f);
    }

    /// <summary>
    /// Only starts the fade-in; when it finishes, anim_finished("black_bkg_in") places the fighters
    /// and starts the countdown or the multiplayer handshake.
    /// </summary>
    public void start_odliczanie()
    {
        if (!Multi)
        {
            StopCoroutine("player2HitCor");
        }
        gui.ShowPic();
        black.SetActiveRecursively(true);
        Animate.Instance.AlphaTo("black_bkg_in", black.renderer.material, 1f, 1.5f, 0.01f, Ease.EaseInCubic);
    }

    /// <summary>
    /// Takes about 5 s: the fighters face each other, frames 3, 2 and 1 show one second apart, then
    /// the bell, and one second later fighting is enabled. The lateral markers are recomputed
    /// because the fighters were moved to their start spots.
    /// </summary>
    IEnumerator odliczanie()
    {
        player.transform.LookAt(player2Target.transform);
        player2.transform.LookAt(playerTarget.transform);
        yield return new WaitForSeconds(1f);
		countDown.gameObject.SetActiveRecursively(true);
		countDown.SetFrame (3);
        yield return new WaitForSeconds(1f);
		countDown.SetFrame (2);
        yield return new WaitForSeconds(1f);
		countDown.SetFrame (1);
        yield return new WaitForSeconds(1f);
		countDown.gameObject.SetActiveRecursively(false);
		fight.gameObject.SetActiveRecursively(true);
		otherS.clip = Resources.Load("sounds/gameSounds/otherSounds/bell") as AudioClip;
		AdMobAndroid.hideBanner(true);
		AdMobAndroid.refreshAd();
		otherS.Play();
		gui.showBars (buttons);
        yield return new WaitForSeconds(1f);
		fight.gameObject.SetActiveRecursively(false);
        gameStart = true;
        czy_hit = true;
        if (!Multi)
        {
            StartCoroutine ("player2HitCor");
        }
        ustawKierunki2();
        ustaw_kierunki2_pl2();
    }

    /// <summary>
    /// Labels are matched by fighter name, so the two names have to differ for each label to update
    /// on its own.
    /// </summary>
    void show_hp(string player) {
        if(player == pla1Name){
            hp[0].text = (hp_hit[0] - 1).ToString();
        }
        if(player == pla2Name){
            hp[1].text = (hp_hit[1] - 1).ToString();
        }
    }

    /// <summary>
    /// Turns player one to 90 degrees and player two to 270 degrees of yaw so they face each other
    /// along x, sizes and places the leg colliders, and puts the markers 0.15 units around each
    /// fighter.
    /// </summary>
    void ustaw_kierunki()
    {
		vecRotate.y = 90;

        player.gameObject.transform.rotation = Quaternion.Euler(vecRotate);
        colliderNogiPl1.gameObject.transform.localPosition = new Vector3(0f, -0.006f, 0f);
        colliderNogiPl1.gameObject.transform.localScale = new Vector3(0.006f, 0.0045f, 0.008f);
        colliderNogiPl1.gameObject.transform.rotation = Quaternion.Euler(new Vector3(0, 40f, 0));

        vecRotate.y = 270;
        player2.gameObject.transform.rotation = Quaternion.Euler(vecRotate);
        colliderNogiPl2.gameObject.transform.localPosition = new Vector3(0f, -0.006f, 0f);
        colliderNogiPl2.gameObject.transform.localScale = new Vector3(0.006f, 0.0045f, 0.008f);
        colliderNogiPl2.gameObject.transform.rotation = Quaternion.Euler(new Vector3(0, 40f, 0));

        // Player one's forward marker is at +x and back at -x, and player two's are mirrored. With
        // player one at (-0.87, 0.72, -0.86), forward lands at x = -0.72 and back at x = -1.02.
        playerPos = player.transform.position;
        playerPos.x += 0.15f;
        kierunekPlayer[0].gameObject.transform.position = playerPos;

        playerPos = player.transform.position;
        playerPos.x -= 0.15f;
        kierunekPlayer[1].gameObject.transform.position = playerPos;

        // The fake side markers sit 0.15 away on z with a small x offset; ustawKierunki2 then
        // pulls them toward the opponent to give the real left and right spots.
        playerPos = player.transform.position;
        playerPos.z += 0.15f;
        playerPos.x += 0.00887f;
        kierunekPlayer[4].gameObject.transform.position = playerPos;

        playerPos = player.transform.position;
        playerPos.z -= 0.15f;
        playerPos.x -= 0.00196f;
        kierunekPlayer[5].gameObject.transform.position = playerPos;

        playerPos2 = player2.transform.position;
        playerPos2.x -= 0.15f;
        kierunekPlayer2[0].gameObject.transform.position = playerPos2;

        playerPos2 = player2.transform.position;
        playerPos2.x += 0.15f;
        kierunekPlayer2[1].gameObject.transform.position = playerPos2;

        playerPos2 = player2.transform.position;
        playerPos2.z -= 0.15f;
        playerPos2.x -= 0.00887f;
        kierunekPlayer2[4].gameObject.transform.position = playerPos2;

        playerPos2 = player2.transform.position;
        playerPos2.z += 0.15f;
        playerPos2.x += 0.00196f;
        kierunekPlayer2[5].gameObject.transform.position = playerPos2;

        // Runs after the fakes are placed because the real side markers are derived from them.
        ustawKierunki2();
        ustaw_kierunki2_pl2();

        player.transform.LookAt(player2Target.transform);
        player2.transform.LookAt(playerTarget.transform);
    } 

    IEnumerator ukryjFoto()
    {
        yield return new WaitForSeconds(1f);
        yield return new WaitForSeconds(3);
    }

    /// <summary>
    /// Single callback for every Animate tween in this scene, dispatched by id; the ids here match
    /// those passed to AlphaTo and MoveTo elsewhere in this class.
    /// </summary>
    void anim_finished(string id)
    {
        if (id == "player_alpha2")
        {
           
        }
        if (id == "black_bkg_in")
        {
            // Fighters are snapped to the round start spots while the screen is black, using the
            // same master swap as Start.
            if (boxMenu.multi() == 2)
            {
                if (Master() == 2)
                {
                    player.transform.position = poz_start[1];
                    player2.transform.position = poz_start[0];
                }
                if (Master() == 1)
                {
                    player.transform.position = poz_start[0];
                    player2.transform.position = poz_start[1];
                }
            }
            if (boxMenu.multi() != 2)
            {
                player.transform.position = poz_start[0];
                player2.transform.position = poz_start[1];
            }
            Animate.Instance.AlphaTo("black_bkg_out", black.renderer.material, 0f, 1.0f, 0.01f, Ease.EaseInCubic);
            //Inicjalizacja gry (odliczanie 3, 2, 1, START!
            if (!Multi)
            {
                // Single player counts down at once. Multiplayer marks itself ready and sends 99,
                // and FixedUpdate starts the countdown once the peer's 99 has arrived too.
                StartCoroutine(odliczanie());
            }
            if (Multi)
            {
                multiReady = true;
                Send(99);
            }
        }
        if (id == "black_bkg_in_Victory")
        {
            nextRound();
        }
        if (id == "black_bkg_outNewRound")
        {
            black.gameObject.SetActiveRecursively(false);
            StartCoroutine("odliczanie");
        }
        // Player one's step tween ended: its side markers are recomputed from the new spot, and in
        // single player the computer's fighter answers by trying to close in.
        if (id == "walk")
        {
            ustawKierunki2();
            if (!Multi)
            {
                player2Move();
            }
        }
        // Player two's step ended: it may walk again, its markers follow it, and in single player
        // its strike loop is restarted.
        if (id == "walk2")
        {
            pl2RuszaSie = false;
            ustaw_kierunki2_pl2();
            if (!Multi)
            {
                StopStartPlayer2HitCor();
            }
        }
        // End of the retreat started by player2HitCor value 9; that loop is stopped here, and
        // czekaj_na_ruch brings the fighter back in later.
        if (id == "walkback")
        {
            pl2RuszaSie = false;
            ustaw_kierunki2_pl2();
            stopPlayer2HitCor();
        }
    }

    /// <summary>
    /// A number other than 0 or 1 replays whatever clip was set last.
    /// </summary>
    public void hit_s(int numer) {
        if (numer == 0)
        {
            hit_sound.clip = fight_clip[0];
        }
        else if (numer == 1)
        {
            hit_sound.clip = fight_clip[1];
        }
        
        hit_sound.Play();
    }

    public void stopCorDmg()
    {
        StopCoroutine("endDmg");
    }

    /// <summary>
    /// Restarting rather than starting keeps a single endDmg running, timed from the newest player
    /// two animation.
    /// </summary>
    public void corDmg()
    {
        StopCoroutine("endDmg");
        StartCoroutine("endDmg");
    }
    IEnumerator endDmg()
    {
        // The length is read once at start, so if actualAnim2 changes mid-wait only a new corDmg
        // call retimes the return to standing.
        clipLength2 = player2.animation[actualAnim2].length;
        yield return new WaitForSeconds(clipLength2);
        dostal = false;
        if (!winPlayer2)
        {
            actualAnim2 = "standing";
            player2.animation.Play("standing");
        }
        else if (winPlayer2)
        {
            // A knockout of player one is counted here: the second round win plays "victory", an
            // earlier one plays "standing", and the victory coroutine then fades to nextRound.
            // gameStart is cleared so input stops at once.
            winRoundPlayer2++;
            if (winRoundPlayer2 >= 2)
            {
                actualAnim2 = "victory";
            }
            else if (winRoundPlayer2 < 2)
            {
                actualAnim2 = "standing";
            }
            player2.animation.Play(actualAnim2);
            cameraF.playerWin("right");
            StartCoroutine("stopVictoryAnimPlayer2");
            gameStart = false;
        }
    }

    /// <summary>
    /// Ends one walk clip. If czy_move is still set the stick is held: single player chains another
    /// step through stopEndMove, while multiplayer stops after one step and waits for the touch to
    /// clear.
    /// </summary>
    IEnumerator endMove()
    {
        clipLength = player.animation[actualAnim].length;
        yield return new WaitForSeconds(clipLength);
        if (czy_move)
        {
            if (!Multi)
            {
                StartCoroutine("stopEndMove");
            }
            if (Multi)
            {
                czy_hit = true;
                actualAnim = "standing";
                player.animation.Play("standing");
                saveTime = true;
                hit_unlock = true;
            }
        }
        else if (!czy_move)
        {
            czy_hit = true;
            actualAnim = "standing";
            player.animation.Play("standing");
            saveTime = true;
            hit_unlock = true;
        }
    }

    /// <summary>
    /// Repeats the last walk. A blocked direction leaves playerPos at its previous value, so the
    /// tween is aimed at the earlier target, then the walk clip plays again and endMove is
    /// rescheduled, which keeps the loop going while the stick is held.
    /// </summary>
    IEnumerator stopEndMove()
    {
        if (!Multi)
        {
            StopCoroutine("endMove");
            if (moveEventLoop == "walk_left" && czyMoznaKierunek[2])
            {
                playerPos = kierunekPlayer[2].transform.position;
            }
            if (moveEventLoop == "walk_forward" && czyMoznaKierunek[0])
            {
                playerPos = kierunekPlayer[0].transform.position;
            }
            if (moveEventLoop == "walk_back" && czyMoznaKierunek[1])
            {
                playerPos = kierunekPlayer[1].transform.position;
            }
            if (moveEventLoop == "walk_right" && czyMoznaKierunek[3])
            {
                playerPos = kierunekPlayer[3].transform.position;
            }
            Animate.Instance.MoveTo("walk", player.transform, playerPos, 1.4f);
            yield return new WaitForSeconds(0.001f);
            actualAnim = moveEventLoop;
            player.animation.Play(moveEventLoop);
            StartCoroutine("endMove");
        }
    }

    /// <summary>
    /// Restarting keeps one endPunch running, timed from the current actualAnim.
    /// </summary>
    public void corEndPunch() {
        StopCoroutine("endPunch");
        StartCoroutine("endPunch");
    }
    /// <summary>
    /// Shared end-of-action timer for player one's strikes, super moves and forward steps; super
    /// moves also get camera slow motion for their full length in single player.
    /// </summary>
    IEnumerator endPunch()
    {
        clipLength = player.animation[actualAnim].length;
        if (actualAnim == "super_power3" || actualAnim == "super_power2" || actualAnim == "super_power1")
        {
            if (!Multi)
            {
                cameraF.slowMotionStart(clipLength);           
            }
        }
        yield return new WaitForSeconds(clipLength);
        // Normal strikes re-enable hitting at once and clear czy_move. A held super punch only
        // sets hit_unlock, so hitting comes back once the finger lifts, and czy_move is kept.
        if (actualAnim != "left_super_punch" && actualAnim != "right_super_punch")
        {
            actualAnim = "standing";
            czy_hit = true;
            saveTime = true;
            czy_move = false;
        }
        if (actualAnim == "left_super_punch" || actualAnim == "right_super_punch")
        {
            hit_unlock = true;
            actualAnim = "standing";
        }
        
        // A pending winPlayer is counted here, with koniec making sure one knockout adds a single
        // round win even if endPunch runs again before nextRound.
        if(!winPlayer){
            actualAnim = "standing";
            player.animation.Play("standing");
        }else if(winPlayer && !koniec){
            koniec = true;
            winRoundPlayer++;
            if (winRoundPlayer >= 2)
            {
                actualAnim = "victory";
            }
            else if (winRoundPlayer < 2)
            {
                actualAnim = "standing";
            }
            player.animation.Play(actualAnim);
            cameraF.playerWin("left");
            StartCoroutine("stopVictoryAnimPlayer1");
            gameStart = false;
        }
    }

    /// <summary>
    /// A "victory" clip fades 0.7 s before it ends, so a 2.5 s clip starts the fade after 1.8 s;
    /// other endings wait 3 s. The fade id leads to nextRound.
    /// </summary>
    IEnumerator stopVictoryAnimPlayer2()
    {
        if (actualAnim2 == "victory")
        {
            clipLength2 = player2.animation[actualAnim2].length;
            yield return new WaitForSeconds(clipLength2 - 0.7f);
        } else
        {
            yield return new WaitForSeconds(3f);
        }
        black.SetActiveRecursively(true);
        Animate.Instance.AlphaTo("black_bkg_in_Victory", black.renderer.material, 1f, 1.5f, 0.01f, Ease.EaseInCubic);
        gui.hideBars (buttons);
    }

    IEnumerator stopVictoryAnimPlayer1()
    {
        if (actualAnim == "victory")
        {
            clipLength = player.animation[actualAnim].length;
            yield return new WaitForSeconds(clipLength - 0.7f);
        }
        else
        {
            yield return new WaitForSeconds(3f);
        }
        black.SetActiveRecursively(true);
        Animate.Instance.AlphaTo("black_bkg_in_Victory", black.renderer.material, 1f, 1.5f, 0.01f, Ease.EaseInCubic);
        gui.hideBars(buttons);
    }

    /// <summary>
    /// Stops the timer without touching the animation, unlike stopEndPunch, which also resets
    /// player one to standing and unlocks hitting.
    /// </summary>
    public void stopEndPunch2()
    {
        StopCoroutine("endPunch");
    }
    public void stopEndPunch() {
        StopCoroutine("endPunch");
        actualAnim = "standing";
        player.animation.Play("standing");
        czy_hit = true;
        saveTime = true;
        hit_unlock = true;
    }

    /// <summary>
    /// Scheduled by defense with Invoke after the guard start clip, and cancelled in FixedUpdate if
    /// the guard is released first.
    /// </summary>
    void start_block()
    {
        actualAnim = "guard_loop";
        player.animation.Play(actualAnim);
    }

    //Asocjacja dotyku z guardem
    public void defense()
    {
        // Guard needs exactly one touch inside the guard button, no active block and
        // moznaGuardPl1; release is handled in FixedUpdate once no finger is down.
        if (touchesCount == 1)
        {
            if (left_def.Contains(Input.GetTouch(0).position) && !block && moznaGuardPl1)
            {
                gui.GuardCount("left");
                pl1GuardState = true;
                actualAnim = "guard_start";
                player.animation.Play(actualAnim);
                clipLength = player.animation[actualAnim].length;
                Invoke("start_block", clipLength);
                block = true;
                czy_move = false;
                if (Multi)
                {
                    Send(70);
                }
            }
        }
    }

    public void Send(int info)
    {
        if (Multi)
        {
            // The code travels as the 4 bytes of an int in the machine's byte order and is read
            // back with BitConverter.ToInt32, so both devices must use the same order.
            Byte[] outStream = BitConverter.GetBytes(info);
            buffer = new byte[4];
            outStream.CopyTo(buffer, 0);
			GKExtension.Instance.BroadcastData (buffer, buffer.Length, true);
        }
    }

    /// <summary>
    /// Decodes one peer code per message; payloads not exactly 4 bytes long and unknown values are
    /// ignored. The peer's fighter is always player2 here, and most codes restart endDmg so it
    /// returns to standing after the clip.
    /// </summary>
    private void Instance_DataReceived(byte[] data)
    {
        if (data.Length == 4 && BitConverter.ToInt32(data, 0) == 1)
        {
            actualAnim2 = "left_super_punch";
            player2.animation.Play(actualAnim2);

            corDmg();
        }
        if (data.Length == 4 && BitConverter.ToInt32(data, 0) == 2)
        {
            actualAnim2 = "right_super_punch";
            player2.animation.Play(actualAnim2);

            corDmg();
        }
        if (data.Length == 4 && BitConverter.ToInt32(data, 0) == 3)
        {
            actualAnim2 = "left_jab";
            player2.animation.Play(actualAnim2);

            corDmg();
        }
        if (data.Length == 4 && BitConverter.ToInt32(data, 0) == 4)
        {
            actualAnim2 = "right_jab";
            player2.animation.Play(actualAnim2);

            corDmg();
        }
        if (data.Length == 4 && BitConverter.ToInt32(data, 0) == 5)
        {
            actualAnim2 = "left_hook";
            player2.animation.Play(actualAnim2);

            corDmg();
        }
        if (data.Length == 4 && BitConverter.ToInt32(data, 0) == 6)
        {
            actualAnim2 = "right_hook";
            player2.animation.Play(actualAnim2);

            corDmg();
        }
        if (data.Length == 4 && BitConverter.ToInt32(data, 0) == 7)
        {
            actualAnim2 = "standing";
            player2.animation.Play(actualAnim2);

            corDmg();
        }
        // 20 and 21 update the left and right health bars; the characters Rus, Ger and Eng use
        // 0.03 and all others 0.02.
        if(data.Length == 4 && BitConverter.ToInt32(data, 0) == 20) {
            if (player.name != "Rus" && player.name != "Ger" && player.name != "Eng")
            {
                gui.showHp("left", 0.02f);
            }
            else {
                gui.showHp("left", 0.03f);
            }
        }
        if (data.Length == 4 && BitConverter.ToInt32(data, 0) == 21)
        {
            if (player2.name != "Rus" && player2.name != "Ger" && player2.name != "Eng")
            {
                gui.showHp("right", 0.02f);
            }else
            {
                gui.showHp("right", 0.03f);
            }
        }
        if (data.Length == 4 && BitConverter.ToInt32(data, 0) == 30)
        {
            actualAnim2 = "avoid_left";
            player2.animation.Play(actualAnim2);

            corDmg();
        }
        if (data.Length == 4 && BitConverter.ToInt32(data, 0) == 31)
        {
            actualAnim2 = "avoid_right";
            player2.animation.Play(actualAnim2);

            corDmg();
        }
        // 70 starts the peer's guard and cancels its pending return to standing; 71 ends it and
        // updates the right guard counter.
        if (data.Length == 4 && BitConverter.ToInt32(data, 0) == 70)
        {
            StopCoroutine("endDmg");
            gui.GuardCount("right");
            actualAnim2 = "guard_loop";
            player2.animation.Play(actualAnim2);
            pl2GuardState = true;
        }
        if (data.Length == 4 && BitConverter.ToInt32(data, 0) == 71)
        {
            actualAnim2 = "standing";
            player2.animation.Play(actualAnim2);
            if (gui.StanGuardRight == 0)
            {
                gui.GuardCount("right");
            }
            if (gui.StanGuardRight != 0)
            {
                gui.hideGuardCount("right");
            }
            pl2GuardState = false;
        }

        //80-82 - super moves
        if (data.Length == 4 && BitConverter.ToInt32(data, 0) == 80)
        {
            // 80 to 82 mirror klik_superComboButton: play the named super and spend the right
            // super bar.
            stopCorDmg();
            actualAnim2 = "super_power1";
            player2.animation.Play(actualAnim2);
            gui.moznaSuperMove2 = false;
            gui.reset_right = true;
            gui.showSuperMoveBarRight();
            corDmg();
        }
        if (data.Length == 4 && BitConverter.ToInt32(data, 0) == 81)
        {
            stopCorDmg();
            actualAnim2 = "super_power2";
            player2.animation.Play(actualAnim2);
            gui.moznaSuperMove2 = false;
            gui.reset_right = true;
            gui.showSuperMoveBarRight();
            corDmg();
        }
        if (data.Length == 4 && BitConverter.ToInt32(data, 0) == 82)
        {
            stopCorDmg();
            actualAnim2 = "super_power3";
            player2.animation.Play(actualAnim2);
            gui.moznaSuperMove2 = false;
            gui.reset_right = true;
            gui.showSuperMoveBarRight();
            corDmg();
        }

        // Peer finished its fade-in; FixedUpdate pairs this with multiReady.
        if (data.Length == 4 && BitConverter.ToInt32(data, 0) == 99)
        {
            multiReady2 = true;
        }

        // 101 to 104 walk the peer's fighter back, forward, left and right to its markers 1, 0, 2
        // and 3; the "walk2" callback clears the move.
        if (data.Length == 4 && BitConverter.ToInt32(data, 0) == 101)
        {
            actualAnim2 = "walk_back";
            player2.animation.Play("walk_back");
            corDmg();

            Animate.Instance.MoveTo("walk2", player2.transform, kierunekPlayer2[1].transform.position, speed, delay, Ease.Linear);
        }
        if (data.Length == 4 && BitConverter.ToInt32(data, 0) == 102)
        {
            actualAnim2 = "walk_forward";
            player2.animation.Play("walk_forward");
            corDmg();

            Animate.Instance.MoveTo("walk2", player2.transform, kierunekPlayer2[0].transform.position, speed, delay, Ease.Linear);
        }
        if (data.Length == 4 && BitConverter.ToInt32(data, 0) == 103)
        {
            actualAnim2 = "walk_left";
            player2.animation.Play("walk_left");
            corDmg();

            Animate.Instance.MoveTo("walk2", player2.transform, kierunekPlayer2[2].transform.position, speed, delay, Ease.Linear);
        }
        if (data.Length == 4 && BitConverter.ToInt32(data, 0) == 104)
        {
            actualAnim2 = "walk_right";
            player2.animation.Play("walk_right");
            corDmg();

            Animate.Instance.MoveTo("walk2", player2.transform, kierunekPlayer2[3].transform.position, speed, delay, Ease.Linear);
        }

        if (data.Length == 4 && BitConverter.ToInt32(data, 0) == 110)
        {
            gui.showSuperMoveBarLeft();
        }
        if (data.Length == 4 && BitConverter.ToInt32(data, 0) == 111)
        {
            gui.showSuperMoveBarRight();
        }

        // 500 ends the match on this side, 501 and 502 pause and resume both game state and time
        // scale.
        if (data.Length == 4 && BitConverter.ToInt32(data, 0) == 500)
        {
            gui.ukryjGuiMulti();
            startLoading();
        }
        if (data.Length == 4 && BitConverter.ToInt32(data, 0) == 501)
        {
            pause(true);
            Time.timeScale = 0;
            gui.czyPauseMulti = false;
        }
        if (data.Length == 4 && BitConverter.ToInt32(data, 0) == 502)
        {
            pause(false);
            Time.timeScale = 1;
            gui.czyPauseMulti = true;
        }
        // 600 means the peer's fighter was knocked out and 601 that the local one was; in each
        // case the win is counted when endPunch or endDmg next finishes.
        if (data.Length == 4 && BitConverter.ToInt32(data, 0) == 600)
        {
            stopPlayer2HitCor();
            stopCorDmg();
            winPlayer = true;
            gameStart = false;
            actualAnim2 = "loosing_right_body";
            player2.animation.Play("loosing_right_body");
        }
        if (data.Length == 4 && BitConverter.ToInt32(data, 0) == 601)
        {
            gameStart = false;
            stopEndPunch2();
            player.animation.Play("loosing_right_body");
            actualAnim = "loosing_right_body";
            stopPlayer2HitCor();
            winPlayer2 = true;
        }
    }

    void startLoading()
    {
        gui.startLoading();
    }

    /// <summary>
    /// Handles a single touch on any of the four attack buttons while czy_hit allows hitting.
    /// Holding still long enough fires a super punch on the pressed side; releasing picks the move
    /// from the hold time.
    /// </summary>
    void offense()
    {
        if (czy_hit && touchesCount == 1)
        {
            if (left_attack.Contains(Input.GetTouch(0).position) || right_attack.Contains(Input.GetTouch(0).position)
                || left_hook.Contains(Input.GetTouch(0).position) || right_hook.Contains(Input.GetTouch(0).position))
            {
                if (saveTime)
                {
                    timeHitZero = Time.time;
                    saveTime = false;
                }
                // With a 0.02 s fixed step, pressed reaches 0.9 after 45 steps of holding.
                pressed += 1 * Time.deltaTime;
                if (Input.GetTouch(0).phase == TouchPhase.Stationary && pressed >= 0.9f)
                {
                    if (left_attack.Contains(Input.GetTouch(0).position) || left_hook.Contains(Input.GetTouch(0).position))
                    {
                        if (Multi)
                        {
                            Send(1);
                        }
                        
                        actualAnim = "left_super_punch";
                        player.animation.Play(actualAnim);
                        StartCoroutine("endPunch");
                    }
                    if (right_attack.Contains(Input.GetTouch(0).position) || right_hook.Contains(Input.GetTouch(0).position))
                    {
                        if (Multi)
                        {
                            Send(2);
                        }
                        
                        actualAnim = "right_super_punch";
                        player.animation.Play(actualAnim);
                        StartCoroutine("endPunch");
                    }
                    pressed = 0;
                }
                // Hold time decides the release: under 0.7 s plays the tapped strike, 0.7 to 2.3 s
                // cancels to standing (code 7 to the peer), and 2.3 s or more does nothing. A
                // press from 10.0 s released at 10.5 s gives 0.5 s and a jab.
                if (Input.GetTouch(0).phase == TouchPhase.Ended)
                {
                    if (timeHit - timeHitZero < 0.7f)
                    {
                        StopCoroutine("endPunch");
                        player.animation.Stop();
                        if (left_attack.Contains(Input.GetTouch(0).position))
                        {
                            actualAnim = "left_jab";
                            if (Multi)
                            {
                                Send(3);
                            }
                            typeAttackLeft = !typeAttackLeft;
                        }
                        if (right_attack.Contains(Input.GetTouch(0).position))
                        {
                            actualAnim = "right_jab";
                            if (Multi)
                            {
                                Send(4);
                            }
                            typeAttack = !typeAttack;
                        }
                        if (left_hook.Contains(Input.GetTouch(0).position))
                        {
                            actualAnim = "left_hook";
                            if (Multi)
                            {
                                Send(5);
                            }
                        }
                        if (right_hook.Contains(Input.GetTouch(0).position))
                        {
                            actualAnim = "right_hook";
                            if (Multi)
                            {
                                Send(6);
                            }
                        }
                        // Hitting stays locked until endPunch finishes this clip.
                        czy_hit = false;
                        player.animation.Play(actualAnim);
                        StartCoroutine("endPunch");
                    }
                    else if (timeHit - timeHitZero >= 0.7f && timeHit - timeHitZero < 2.3f)
                    {
                        if (Multi)
                        {
                            Send(7);
                        }
                        StopCoroutine("endPunch");
                        player.animation.Play("standing");
                        czy_hit = true;
                        saveTime = true;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Refused while player two is walking. Otherwise it locks hitting, picks the marker for
    /// moveEvent, tells the peer the direction and tweens player one there; the "walk" callback
    /// follows.
    /// </summary>
    void move()
    {
        pl1Stoi = false;
        if (!pl2RuszaSie)
        {
            StopCoroutine("endPunch");

            czy_hit = false;
            saveTime = false;
            hit_unlock = false;

            // Kept as the target when moveEvent names no direction.
            playerPos = player.transform.localPosition;

            if (moveEvent == "walk_left")
            {
                playerPos = kierunekPlayer[2].transform.position;
                if (Multi)
                {
                    Send(103);
                }
            }
            if (moveEvent == "walk_forward")
            {
                playerPos = kierunekPlayer[0].transform.position;
                if (Multi)
                {
                    Send(102);
                }
            }
            if (moveEvent == "walk_back")
            {
                playerPos = kierunekPlayer[1].transform.position;
                Send(101);
            }
            if (moveEvent == "walk_right")
            {
                playerPos = kierunekPlayer[3].transform.position;
                if (Multi)
                {
                    Send(104);
                }
            }
            Animate.Instance.MoveTo("walk", player.transform, playerPos, speed, delay, Ease.Linear);
        }
    }

    /// <summary>
    /// Retreat used from outside: the strike loop stops and the "walk2" callback restarts it once
    /// the step ends.
    /// </summary>
    public void player2MoveBack()
    {
        MoveZeroPl2();
        StopCoroutine("player2HitCor");
        actualAnim2 = "walk_back";
        player2.animation.Play("walk_back");
        corDmg();
        pl2RuszaSie = true;
        Animate.Instance.MoveTo("walk2", player2.transform, kierunekPlayer2[1].transform.position, 0.4f, 0.1f, Ease.Linear);
    }

    /// <summary>
    /// Single-player approach: drop any guard, then cast 0.3 units from player two's leg height
    /// toward player one. If player one's Cap collider is among the hits the fighters are in reach
    /// and the strike loop restarts; otherwise player two steps forward.
    /// </summary>
    void player2Move()
    {
        if (gameStart && !Multi)
        {
            if (!pl2RuszaSie)
            {
                stopPl2Guard();
                if (!pl2GuardState)
                {
                    rayPos2 = player2.transform.position;
                    rayPos2.y = colliderNogiPl2.transform.position.y;
                    direction2 = (player.transform.position - player2.transform.position).normalized;
                    RaycastHit[] hits2 = Physics.RaycastAll(rayPos2, direction2, 0.3f);
                    if (hits2.Length == 0)
                    {
                        StopCoroutine("player2HitCor");
                        actualAnim2 = "walk_forward";
                        player2.animation.Play("walk_forward");
                        corDmg();
                        pl2RuszaSie = true;
                        Animate.Instance.MoveTo("walk2", player2.transform, kierunekPlayer2[0].transform.position, 0.4f, 0.1f, Ease.Linear);
                    }
                    // The walk fires only at the last hit, after every earlier hit was checked and
                    // none was player one's Cap.
                    for (int i = 0; i < hits2.Length; i++)
                    {
                        if (hits2[i].collider.name == pla1Name + "Cap")
                        {
                            stopPl2Guard();
                            StopStartPlayer2HitCor();
                            return;
                        }
                        if (i < hits2.Length - 1)
                        {
                            continue;
                        }
                        StopCoroutine("player2HitCor");
                        actualAnim2 = "walk_forward";
                        player2.animation.Play("walk_forward");
                        corDmg();
                        pl2RuszaSie = true;
                        Animate.Instance.MoveTo("walk2", player2.transform, kierunekPlayer2[0].transform.position, 0.4f, 0.1f, Ease.Linear);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Guards forward steps for player one: a step is refused when player two's Cap is within 0.3
    /// units ahead. Accepted steps are timed by endPunch, not endMove, so forward steps do not
    /// chain like the other directions.
    /// </summary>
    void sprawdzPozycje()
    {
        rayPos = player.transform.position;
        rayPos.y = colliderNogiPl1.transform.position.y;
        direction = (player2.transform.position - player.transform.position).normalized;
        RaycastHit[] hits = Physics.RaycastAll(rayPos, direction, 0.3f);
        for (int i = 0; i < hits.Length; i++)
        {
            if (hits[i].collider.name == pla2Name+"Cap")
            {
                return;
            }
            else if (i == hits.Length - 1)
            {
                move();
                player.animation.Play(moveEvent);
                actualAnim = moveEvent;
                StartCoroutine("endPunch");
                czy_move = true;
                czy_hit = false;
            }
            moveEventLoop = moveEvent;
        }
        // Nothing in range at all counts as a free path.
        if (hits.Length == 0)
        {
            move();
            player.animation.Play(moveEvent);
            actualAnim = moveEvent;
            StartCoroutine("endPunch");
            czy_move = true;
            czy_hit = false;
            moveEventLoop = moveEvent;
        }
    }

    /// <summary>
    /// Used to refuse a new joystick direction while a walk clip is still playing.
    /// </summary>
    bool isMoving()
    {
        if (player.animation.IsPlaying("walk_back") || player.animation.IsPlaying("walk_forward") ||
            player.animation.IsPlaying("walk_right") || player.animation.IsPlaying("walk_left"))
        {
            return true;
        }
        return false;
    }

    //Poruszanie za pomoca joysticka
    void moveAround()
    {
        // The x axis is checked before y, so a stick at (0.85, 0.9) walks forward; left is
        // positive y. Forward goes through the range check, the other directions move straight
        // away and chain via endMove.
        if (czy_hit && !czy_move) {
            if (Joystick.position.x >= 0.8f && !isMoving())
            {
                moveEvent = "walk_forward";
            }
            else if (Joystick.position.x <= -0.8f && !isMoving())
            {
                moveEvent = "walk_back";
            } 
            else if (Joystick.position.y >= 0.8f && !isMoving())
            {
                moveEvent = "walk_left";
            }
            else if (Joystick.position.y <= -0.8f && !isMoving())
            {
                moveEvent = "walk_right";
            }
            if (moveEvent != "pusty")
            {
                if (moveEvent == "walk_forward")
                {
                    sprawdzPozycje();
                }
                else if (moveEvent != "walk_forward")
                {
                    move();
                    player.animation.Play(moveEvent);
                    actualAnim = moveEvent;
                    moveEventLoop = moveEvent;
                    StartCoroutine("endMove");
                    czy_move = true;
                    czy_hit = false;
                }
            }
        }
        // moveEvent is cleared only once no finger touches the screen.
        if (Input.touchCount == 0) {
            czy_move = false;
            moveEvent = "pusty";
        }
    }

    /// <summary>
    /// Swipe and arrow-key steering: a swipe counts once it leaves the touch-down point by more
    /// than 50 pixels, with horizontal checked first. From (300, 200) to (240, 210), 240 + 50 &lt;
    /// 300 gives walk_left.
    /// </summary>
    void moveArrow()
    {
        if (czy_hit && !czy_move)
        {
            if (Input.touchCount == 1)
            {
                
                if (Input.GetTouch(0).phase == TouchPhase.Began)
                {
                    vecMoveFinger = Input.GetTouch(0).position;
                    sprawdz_end_touch = true;
                }
                if (Input.GetTouch(0).phase == TouchPhase.Moved)
                {
                }
                if (Input.GetTouch(0).phase == TouchPhase.Ended)
                {
                    czy_move = false;
                    moveEvent = "pusty";
                }
                if (sprawdz_end_touch)
                {
                    if (Input.GetTouch(0).position.x + 50f < vecMoveFinger.x)
                    {
                        if (czyMoznaKierunek[2])
                        {
                            moveEvent = "walk_left";
                            sprawdz_end_touch = false;
                        }
                    }
                    else if (Input.GetTouch(0).position.x - 50f > vecMoveFinger.x)
                    {
                        if (czyMoznaKierunek[3])
                        {
                            moveEvent = "walk_right";
                            sprawdz_end_touch = false;
                        }
                    }
                    else if (Input.GetTouch(0).position.y - 50f > vecMoveFinger.y)
                    {
                        if (czyMoznaKierunek[0])
                        {
                            moveEvent = "walk_forward";
                            sprawdz_end_touch = false;
                        }
                    }
                    else if (Input.GetTouch(0).position.y + 50f < vecMoveFinger.y)
                    {
                        if (czyMoznaKierunek[1])
                        {
                            moveEvent = "walk_back";
                            sprawdz_end_touch = false;
                        }
                    }
                }
            }
            // Arrow keys set the same move names and pass through the same forward range check
            // below.
            if (Input.GetKeyDown("left"))
            {
                moveEvent = "walk_left";
            }
            if (Input.GetKeyDown("up"))
            {
                moveEvent = "walk_forward";
            }
            if (Input.GetKeyDown("right"))
            {
                moveEvent = "walk_right";
            }
            if (Input.GetKeyDown("down"))
            {
                moveEvent = "walk_back";
            }
            if (moveEvent != "pusty")
            {
                if (moveEvent == "walk_forward")
                {
                    sprawdzPozycje();
                }
                else if (moveEvent != "walk_forward")
                {
                    move();
                    player.animation.Play(moveEvent);
                    actualAnim = moveEvent;
                    moveEventLoop = moveEvent;
                    StartCoroutine("endMove");
                    czy_move = true;
                    czy_hit = false;
                }
            }
        }
        if (Input.touchCount == 0)
        {
            czy_move = false;
            moveEvent = "pusty";
        }
    }

    /// <summary>
    /// Dodges are allowed again and player one returns to standing once the dodge clip ends.
    /// </summary>
    IEnumerator unikiEnd()
    {
        clipLength = player.animation[actualAnim].length;
        yield return new WaitForSeconds(clipLength);
        czy_uniki = true;
        actualAnim = "standing";
        player.animation.Play("standing");
    }

    void test_anim()
    {
        if (Input.touchCount == 1)
        {
            if (Input.GetTouch(0).phase == TouchPhase.Began)
            {
                player2.animation.Play("left_jab");
            }
        }
    }

    void player2Hit()
    {
    }

    /// <summary>
    /// Both branches end the guard, reset to standing and, in single player, restart the strike
    /// loop; they differ only in the right guard counter, hidden when StanGuardRight is nonzero and
    /// counted otherwise.
    /// </summary>
    public void stopPl2Guard()
    {
        
        if (gui.StanGuardRight != 0)
        {
            StopCoroutine("player2Guard");
            actualAnim2 = "standing";
            player2.animation.Play(actualAnim2);
            pl2GuardState = false;
            stopPlayer2HitCor();
            gui.hideGuardCount("right");
            if (!Multi)
            {
                StartCoroutine("player2HitCor");
            }
        }
        else if (gui.StanGuardRight == 0)
        {
            StopCoroutine("player2Guard");
            actualAnim2 = "standing";
            player2.animation.Play(actualAnim2);
            pl2GuardState = false;
            stopPlayer2HitCor();
            gui.StanGuardRight = 0;
            gui.GuardCount("right");
            if (!Multi)
            {
                StartCoroutine("player2HitCor");
            }
        }
    }

    /// <summary>
    /// Started by player2HitCor on value 8 after that loop breaks: when moznaGuardPl2 allows it,
    /// the guard holds 3 s, then the counter is updated and the strike loop restarts. When it does
    /// not, the loop restarts at once.
    /// </summary>
    IEnumerator player2Guard()
    {
        if (moznaGuardPl2)
        {
            StopCoroutine("player2HitCor");
            StopCoroutine("endDmg");
            gui.GuardCount("right");
            actualAnim2 = "guard_loop";
            player2.animation.Play(actualAnim2);
            pl2GuardState = true;
            yield return new WaitForSeconds(3);
            actualAnim2 = "standing";
            player2.animation.Play(actualAnim2);
            if (gui.StanGuardRight == 0)
            {
                gui.StanGuardRight = 0;
                gui.GuardCount("right");
            }
            if (gui.StanGuardRight != 0)
            {
                gui.hideGuardCount("right");
            }
            pl2GuardState = false;
            StopStartPlayer2HitCor();
        }else{
            StopStartPlayer2HitCor();
        }
    }

    public void stopPlayer2HitCor()
    {
        StopCoroutine("player2HitCor");
    }

    /// <summary>
    /// Restarting keeps one strike loop running.
    /// </summary>
    public void StopStartPlayer2HitCor()
    {
        StopCoroutine("player2HitCor");
        StartCoroutine("player2HitCor");
    }

    /// <summary>
    /// Checks pl1Stoi once, when it starts, then waits 5 s and sends player two forward again.
    /// </summary>
    IEnumerator czekaj_na_ruch() {
        if (pl1Stoi)
        {
            yield return new WaitForSeconds(5);
            player2Move();
        }
    }

    /// <summary>
    /// Computer opponent loop, which exits at once if gameStart is false when it starts. Each pass
    /// draws 0..9, or 0..10 when the right super bar is full, and waits randomTime before the next.
    /// </summary>
    IEnumerator player2HitCor()
    {
        if (gameStart && !Multi)
        {
            while (true)
            {
                MoveZeroPl2();
                if (!gui.moznaSuperMove2)
                {
                    randomHit = UnityEngine.Random.Range(0, 10);
                }
                else if (gui.moznaSuperMove2) {
                    randomHit = UnityEngine.Random.Range(0, 11);
                }
                
                // 0..7 fold to the four strikes, so each has a 2 in 10 chance; 6 becomes 2,
                // "right_hook". The next pick follows after 0.6 to 1 s.
                if (randomHit < 8)
                {
                    if (randomHit > 3)
                    {
                        randomHit -= 4;
                    }
                    randomTime = UnityEngine.Random.Range(0.6f, 1f);
                    player2.animation.Play(player2Hits[randomHit]);
                    actualAnim2 = player2Hits[randomHit];
                    corDmg();
                }
                else
                {
                    if (randomHit == 8)
                    {
                        StartCoroutine("player2Guard");
                        break;
                    }
                    else if (randomHit == 10)
                    {
                        // A super only fires when player one is not in one; the wait is its clip
                        // length plus 0.1 s.
                        if (actualAnim != "super_power1" && actualAnim != "super_power2" && actualAnim != "super_power3")
                        {
                            actualAnim2 = gui.superMoveName2;
                            player2.animation.Play(actualAnim2);
                            randomTime = player2.animation[actualAnim2].length + 0.1f;
                            gui.moznaSuperMove2 = false;
                            gui.reset_right = true;
                            gui.showSuperMoveBarRight();
                            corDmg();
                        }
                    }
                    else if (randomHit == 9)
                    {
                        // The retreat adds 5 s to the previous wait and schedules czekaj_na_ruch
                        // to come back in; if direction 1 is blocked, randomTime keeps its old
                        // value.
                        if (czyMoznaKierunek2[1])
                        {
                            pl2RuszaSie = true;
                            actualAnim2 = "walk_back";
                            player2.animation.Play("walk_back");
                            corDmg();
                            Animate.Instance.MoveTo("walkback", player2.transform, kierunekPlayer2[1].transform.position, speed, delay, Ease.Linear);
                            randomTime = randomTime + 5;
                            pl1Stoi = true;
                            StartCoroutine(czekaj_na_ruch());
                        }
                    }
                }
                yield return new WaitForSeconds(randomTime);
            }
        }
    }

    /// <summary>
    /// Real left and right markers sit on the fake ones, pushed toward player two's target by the
    /// squared horizontal distance from player one's target to the fake marker. A distance of 0.15
    /// gives an offset of 0.0225 units.
    /// </summary>
    void ustawKierunki2()
    {
        kierunekPlayer[2].transform.position = kierunekPlayer[4].transform.position + (player2Target.transform.position - kierunekPlayer[4].transform.position).normalized * ((playerTarget.transform.position.x - kierunekPlayer[4].transform.position.x) * (playerTarget.transform.position.x - kierunekPlayer[4].transform.position.x) + (playerTarget.transform.position.z - kierunekPlayer[4].transform.position.z) * (playerTarget.transform.position.z - kierunekPlayer[4].transform.position.z));
        kierunekPlayer[3].transform.position = kierunekPlayer[5].transform.position + (player2Target.transform.position - kierunekPlayer[5].transform.position).normalized * ((playerTarget.transform.position.x - kierunekPlayer[5].transform.position.x) * (playerTarget.transform.position.x - kierunekPlayer[5].transform.position.x) + (playerTarget.transform.position.z - kierunekPlayer[5].transform.position.z) * (playerTarget.transform.position.z - kierunekPlayer[5].transform.position.z));
    }

    /// <summary>
    /// Mirror of ustawKierunki2 for player two, pushing its fake markers toward player one's
    /// target.
    /// </summary>
    void ustaw_kierunki2_pl2()
    {
        kierunekPlayer2[2].transform.position = kierunekPlayer2[4].transform.position + (playerTarget.transform.position - kierunekPlayer2[4].transform.position).normalized * ((player2Target.transform.position.x - kierunekPlayer2[4].transform.position.x) * (player2Target.transform.position.x - kierunekPlayer2[4].transform.position.x) + (player2Target.transform.position.z - kierunekPlayer2[4].transform.position.z) * (player2Target.transform.position.z - kierunekPlayer2[4].transform.position.z));
        kierunekPlayer2[3].transform.position = kierunekPlayer2[5].transform.position + (playerTarget.transform.position - kierunekPlayer2[5].transform.position).normalized * ((player2Target.transform.position.x - kierunekPlayer2[5].transform.position.x) * (player2Target.transform.position.x - kierunekPlayer2[5].transform.position.x) + (player2Target.transform.position.z - kierunekPlayer2[5].transform.position.z) * (player2Target.transform.position.z - kierunekPlayer2[5].transform.position.z));
    }

    /// <summary>
    /// Turns marker 2 around player two by 30-degree steps until its local z reaches 0.15; it runs
    /// only when test_move is set.
    /// </summary>
    void ustawKierunkiDy() {
        if (test_move)
        {
            while (kierunekPlayer[2].transform.localPosition.z < 0.15f)
            {
                kierunekPlayer[2].transform.RotateAround(player2.transform.position, Vector3.up, 30f);
            }
        }
    }

    /// <summary>
    /// The input loop runs in FixedUpdate, so press timing in offense is counted in fixed steps.
    /// </summary>
    void FixedUpdate () {
        // Starts the countdown once both multiplayer sides have finished their fade-in, and clears
        // both flags so it cannot start twice for the same ready pair.
        if (Multi && !multiFirst)
        {
            if (multiReady && multiReady2)
            {
                StartCoroutine(odliczanie());
                multiFirst = false;
                multiReady = false;
                multiReady2 = false;
            }
        }

        //Uniki na podstawie akcelorametru, po najedeniu na nie unik przechodzi w zwyly stan
        //----------------------------------------------------------
        if (touchesCount == 0 && czy_uniki && gameStart)
        {
            // Tilt dodges fire only with no finger down and no dodge in progress: y at or above
            // 0.35 dodges left and at or below -0.35 dodges right, with codes 30 and 31 to the
            // peer.
            if (Input.acceleration.y >= 0.35f)
            {
                actualAnim = "avoid_left";
                czy_uniki = false;
                player.animation.Play(actualAnim);
                StartCoroutine("unikiEnd");
                if(Multi){
                    Send(30);
                }
            } else if (Input.acceleration.y <= -0.35)
            {
                actualAnim = "avoid_right";
                czy_uniki = false;
                player.animation.Play(actualAnim);
                StartCoroutine("unikiEnd");
                if (Multi)
                {
                    Send(31);
                }
            }
        }
        //----------------------------------------------------------

        //Odblokowanie trafien
        //----------------------------------------------------------
        if (hit_unlock && touchesCount == 0) {
            // Hitting comes back only after all fingers lift, so a held finger cannot chain
            // strikes.
            czy_hit = true;
            saveTime = true;
            hit_unlock = false;
        }
        //----------------------------------------------------------

        //Obsluga bloku
        //----------------------------------------------------------
        if (block && touchesCount == 0)
        {
            actualAnim = "standing";
            player.animation.Play("standing");
            block = false;
            // Cancelling the pending start_block keeps a guard released early from switching back
            // to guard_loop.
            CancelInvoke("start_block");
            if (gui.StanGuardLeft == 1)
            {
                gui.hideGuardCount("left");
                if (Multi)
                {
                    Send(71);
                }
            }
            else if (gui.StanGuardLeft == 0)
            {
                gui.StanGuardLeft = 0;
                gui.GuardCount("left");
                if (Multi)
                {
                    Send(71);
                }
            }
            pl1GuardState = false;
        }
        if (touchesCount != 2 && actualAnim == "\tguard_loop") {
            actualAnim = "standing";
            player.animation.Play("standing");
			gui.hideGuardCount("left");
        }
        //----------------------------------------------------------

        //Sprawdzanie ilosci klikniec
        //----------------------------------------------------------
        touchesCount = Input.touchCount;
        // Updated before offense runs so hold time is measured against this step.
        timeHit = Time.time; 
        //----------------------------------------------------------

        //Sprawdza czy gracz moze sie ruszac
        //----------------------------------------------------------
        if (gameStart) {
            // Fighters re-face each other every step while fighting, since walking and tweens move
            // them off line.
            player.transform.LookAt(player2Target.transform);
            player2.transform.LookAt(playerTarget.transform);
            offense();
            defense();
            moveAround();
            if (Input.GetKey(KeyCode.P))
            {
                gui_box.setPause();
            }
            if (Input.GetKey(KeyCode.Space) && gui.moznaSuperMove)
            {
                klik_superComboButton(null);
            }
        }
        //----------------------------------------------------------
    }

    void Update() {
        
    }
}
