/*
 * Plays a fighter's comic intro or ending. It reads the chosen fighter, name, language, sound
 * setting and an intro/ending flag from saved preferences, shows the matching comic page as a
 * background material and plays the matching music clip. It then pans the camera over the page
 * while swapping four captions for an intro or two for an ending. Start fills the caption fields
 * and starts the first camera move. In the intro, each finished move reported through
 * Animate.Instance.Finished reaches end_anim and next_move, which show the next caption and start
 * the next move, from anim1 through anim4. The ending runs on timers in wait_end and
 * pokaz_test_end instead; the anim4 finish, the end of the ending timer and a single-finger tap
 * after the one-second wait all call startLoading, which hides the caption and loads the menu
 * scene after an ending or the fight scene after an intro.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// Start looks up two scene objects named textBig and textNormal with GameObject.Find, which only
/// finds active objects, so both must be active when the scene opens or the deactivation in Start
/// throws on a null result.
/// </summary>
public class comicStory : MonoBehaviour 
{
    /// <summary>
    /// Fighter index, read from boxMenu.playerNum in Start. It selects the caption block and
    /// indexes MatIntro and MatEnd, whose ten entries make 0 to 9 the usable range; an index
    /// outside that range throws in show_bkg before any caption is set.
    /// </summary>
    public int player;
    /// <summary>
    /// Read from boxMenu.PlayerName in Start before the caption branches run, so every caption
    /// built there has the current name spliced in; changing it later does not change captions
    /// already built.
    /// </summary>
    public string PlayerName;

    /// <summary>
    /// Quad that carries the comic page; show_bkg moves it, scales it and swaps its material for
    /// the chosen fighter and sequence.
    /// </summary>
    public GameObject bkg;
    public GameObject mycamera;
    /// <summary>
    /// Caption display. Start picks one of two scene objects by screen width and deactivates the
    /// other, next_move and pokaz_test_end replace its text, and startLoading hides it.
    /// </summary>
    private GUIText tekst;

    /// <summary>
    /// Captions in display order. The intro fills all four, the ending only tekst1 and tekst2, so
    /// in an ending tekst3 and tekst4 stay null and no code path shows them.
    /// </summary>
    private string tekst1;//zmienna przechowująca take tekst y
    private string tekst2;
    private string tekst3;
    private string tekst4;

    /// <summary>
    /// True when the IntroOutro preference is 1 (ending), false otherwise (intro). It chooses the
    /// material and clip array, the caption texts, the camera route and the scene loaded
    /// afterwards.
    /// </summary>
    bool end_game;
    /// <summary>
    /// Set to "eng" or "esp" from boxMenu.Language in Start. For any other value it stays null, no
    /// caption branch matches, and every caption stays null.
    /// </summary>
    string language;
    /// <summary>
    /// Music source; Start sets its volume from the sound preference and muzaa replaces its clip
    /// and starts it.
    /// </summary>
    public AudioSource muza;

    /// <summary>
    /// Intro resource names, one per fighter index. Each name is used twice: as a material under
    /// comic_story/Materials and as a clip under sounds/ComicStory. For player 0 the intro loads
    /// comic_story/Materials/1mex_intro and sounds/ComicStory/1mex_intro.
    /// </summary>
    private string[] MatIntro = new string[] { "1mex_intro", "2jap_intro", "3german_intro", "4eng_intro", "5usaw_intro", "6usab_intro", "7bra_intro", "8russ_intro", "9ita_intro", "10phil_intro" };
    /// <summary>
    /// Ending counterparts of MatIntro, indexed the same way; entry i here and in MatIntro must
    /// belong to the same fighter as the player == i branch in Start.
    /// </summary>
    private string[] MatEnd = new string[] { "1mex_end", "2jap_end", "3ger_end", "4eng_end", "5usaw_end", "6usab_end", "7bra_end", "8russ_end", "9ita_end", "10phil_end" };

	public Animation2D howTo;
	public Animation2D loading_txt;
	/// <summary>
	/// Guard for startLoading. The first call sets it and nothing in this class resets it
	/// afterwards, so later taps, timers or the anim4 finish cannot start a second load through
	/// startLoading.
	/// </summary>
	private bool loadingBool;



   /// <summary>
   /// Stores which sequence the next opening of this scene plays: 0 for the intro, 1 for the
   /// ending. Any other value also plays the intro, because Start then leaves end_game at its
   /// default false.
   /// </summary>
   static public void IntroOutro(int numer)
    {
        PlayerPrefs.SetInt("IntroOutro", numer);
    }
  /// <summary>
  /// PlayerPrefs.GetInt returns 0 when the key has never been set, so without a stored value the
  /// intro plays.
  /// </summary>
  static public int IntroOutro()
    {
        return PlayerPrefs.GetInt("IntroOutro");
    }
    /// <summary>
    /// Target for the current camera move. next_move changes only x and y, so z keeps the 0 from
    /// the last full assignment in Start or wait_end.
    /// </summary>
    Vector3 poz_camera = new Vector3(21f, 49f, 0f);
    /// <summary>
    /// Camera start position; show_bkg always overwrites it with the intro or ending value before
    /// the camera is placed.
    /// </summary>
    Vector3 poz_cam_start = new Vector3(0f, 51f, -10f);

    public GameObject white;
    public GameObject loading_o;

    /// <summary>
    /// Exit point for the tap handler, the anim4 finish and the ending timer. The loadingBool check
    /// means only the first caller hides the caption and starts the load, whichever of those events
    /// comes first.
    /// </summary>
    private  void startLoading(){
        if (!loadingBool){
			loadingBool = true;
			// Hides the caption object and its children, so no text stays on screen during the
			// 0.1-second delay before the scene changes.
			tekst.gameObject.SetActiveRecursively(false);
			// Started by name; end_anim also starts this coroutine by the same name.
			StartCoroutine("loading");
        }
	}
	
	//*****************************************************************************************
	
	IEnumerator loading(){
		// Waits one tenth of a second, then loads the menu after an ending or the fight scene
		// after an intro. end_game is a bool, so exactly one of the two branches runs.
		yield return new WaitForSeconds(0.1f);
        if (end_game == true){
                Application.LoadLevel("box_menu");
        }
        else if (end_game == false){
			Application.LoadLevel("box_test");
        }
    }
    /// <summary>
    /// Set true by wait one second after Start. Until then Update ignores taps, so the first
    /// caption stays at least one second unless another path loads first.
    /// </summary>
    private bool ready;

    /// <summary>
    /// Order matters here. end_game, language, player and PlayerName are all set before show_bkg,
    /// muzaa and the caption branches read them, and tekst1 is only assigned to the display after
    /// the branches have filled it.
    /// </summary>
    void Start()
    {
        // Screens 960 pixels wide or wider use textBig and narrower ones use textNormal. The two
        // tests cover every width, so exactly one object stays active and becomes tekst. For
        // example, a width of 800 deactivates textBig.
        if (Screen.width >= 960)
        { //komputer
            GameObject.Find("textNormal").active = false;
            tekst = (GameObject.Find("textBig")).GetComponent<GUIText>();
        }
        else  if (Screen.width < 960)
        {//android
            GameObject.Find("textBig").active = false;
            tekst = (GameObject.Find("textNormal")).GetComponent<GUIText>();
        } 
        	
		
		
		
		// Starts the one-second timer that lets Update accept taps.
		StartCoroutine("wait");
		// Resets the load guard before any path can call startLoading.
		loadingBool = false;
		    
        // Sound preference "2" of 1 mutes the music and 0 plays it at full volume; any other value
        // leaves the volume set on the AudioSource in the scene.
        if (boxMenu.SoundsPrefs("2") == 1)
        {
            muza.volume = 0.0f;
        }
        if (boxMenu.SoundsPrefs("2") == 0)
        {
            muza.volume = 1.0f;
        }


   

      

        // Language 0 maps to English and 1 to Spanish; the resulting string is compared inside
        // every fighter block below.
        if (boxMenu.Language() == 0)
        {
            language = "eng";
        }
        else if (boxMenu.Language() == 1)
        {
            language = "esp";
        }

        // A stored 1 selects the ending; 0 selects the intro, and any other value matches neither
        // branch, so end_game keeps its default false.
        if (IntroOutro() == 0)
        {
            end_game = false;  
        }
        else if (IntroOutro() == 1)
        {
            end_game = true;
        }



       
        // Name and index must be read before show_bkg and muzaa, which index the resource arrays
        // with player, and before the caption blocks, which splice in PlayerName.
        PlayerName = boxMenu.PlayerName();
        player = boxMenu.playerNum();
        Debug.Log(player);

        // Places background and camera for the chosen sequence; show_bkg reads end_game, which is
        // already set.
        show_bkg(player);
        // The clip is loaded and played after a 0.2-second delay inside muzaa, not here.
        StartCoroutine(muzaa());

        // Subscribes end_anim to Animate.Instance.Finished. end_anim compares each reported id
        // with the ids this class passes to MoveTo. Nothing in this class removes the
        // subscription.
        Animate.Instance.Finished += new AnimateEventHandler(end_anim);
        // One block per fighter index, each split into intro and ending and then by language. The
        // same pattern repeats for indexes 1 to 9. An index with no block leaves every caption
        // null.
        if (player==0){ //pierwsza postac z listy - z tablicy
            if (end_game == false)
            {
                if (language == "eng")
                {
                    // Line breaks come from the '\n' char, which concatenation turns into a
                    // newline. Each caption's line lengths are fixed here, not by wrapping in the
                    // GUIText.
                    tekst1 = "He is  " + PlayerName + ", and he lives in Mexico city. " +PlayerName+ " is" + '\n' + "responsible for taking care of his mother and his brothers." + '\n' + "That is why he must work hard all day.";
                    tekst2 = "" + PlayerName + " loves cars, dreams about having a sport car, " + '\n' + "and to be able to give to his family everything they need.";
                    tekst3 = "Today the opportunity to demonstrate everything that is " + '\n' + "worthy and can be given. They are announcing the inscriptions " + '\n' + "for Fists For Fighting. now !";
                    tekst4 = "" + PlayerName + " doesn`t doubt in entering, and eventually" + '\n' + "everyone will know that he is able";
                }
                else if (language == "esp")
                {
                    tekst1 = "Él es " + PlayerName + ", y vive en la cuidad de México. " + PlayerName + "" + '\n' + " es responsable de su madre y sus hermanos, es por" + '\n' + " eso que tiene que trabajar duro todos los días.";
                    tekst2 = "" + PlayerName + " ama los autos, sueña con tener un automóvil" + '\n' + " deportivo y poder darle a su familia todo lo que necesita.";
                    tekst3 = "Hoy la oportunidad de demostrar todo lo que vale y puede " + '\n' + "dar ha llegado, están anunciando las inscripciones para" + '\n' + "Fists For Fighting. ";
                    tekst4 = "" + PlayerName + " no duda en entrar," + '\n' + " y por fin todos sabrán de que está hecho.";
                }
            }
            else if (end_game == true)
            {
                if (language == "eng")
                {
                    // Endings set only two captions. tekst1 shows at once from Start and tekst2
                    // eight seconds after the ending camera move begins.
                    tekst1 = "Finally he has obtained it. After all these difficult fights," + '\n' + " he has defeated all his rivals, and he has been cowned the" + '\n' + " absolute champion of this match.";
                    tekst2 = "After winning tournament, with his prize that he received," + '\n' + " " + PlayerName + " can buy that automobile that he wants, and to give" + '\n' + "him a better life to care for his mother and brothers.";
                }
                else if (language == "esp")
                {
                    tekst1 = "Finalmente lo ha conseguido, después de todas estas difíciles peleas," + '\n'+ " ha derrotado a todos sus rivales y se ha coronado como" + '\n' + " campeón absoluto de este torneo.";
                    tekst2 = "Después de ganar el toreno y con el premio que recibio, "+PlayerName+"" + '\n' + " logro comprar ese automóvil que tanto queria, y darle un" + '\n' + " mejor vida a su madre y hermanos. Puño a puño logro su meta.";
                }
            }
        } //koniec postaci z listy 1
        

        // Index 1, whose page and music are 2jap_intro and 2jap_end.
        if (player == 1)
        {//druga postac z listy
            if (end_game == false)
            {
                if (language == "eng")
                {
                    tekst1 = "He is " + PlayerName + ", and he lives in Tokyo, Japan. He belongs" + '\n' + "to a full clan of traditions. Since he is an only child, " + '\n' + "his father has put all his hopes in him, so that he" + '\n' + "continues with the family business.";
                    tekst2 = "Nevertheless, the dream of " + PlayerName + ", is to be a boxer." + '\n' + "But his father is against this. He does not let him train " + '\n' + "so that he thinks that it is better to learn to handle" + '\n' + "the business so that he can make money.";
                    tekst3 = "While he watches the TV, he finds out about the match for the boxing " + '\n' + "tournament. Thinking that it is a great opportunity" + '\n' + "to demonstrate to his father what he can obtain in boxing.";
                    tekst4 = "" + PlayerName + ", trains hard to compete in the tournament," + '\n' + "and to gain the prize and in addition, the approval to his father.";
                }
                else if (language == "esp")
                {
                    tekst1 = "Él es " + PlayerName + ", y vive en Tokio Japón. Pertenece a un clan " + '\n' + "lleno de tradiciones. Puesto que es hijo único, su padre" + '\n' + "tiene todas sus expectativas en él para que continue" + '\n' + "con el negocio familiar.";
                    tekst2 = "Sin embargo, el sueño de " + PlayerName + ", es ser boxeador. Pero su" + '\n' + " padre se opone. No lo deja entrenar por que cree que es mejor" + '\n' + " que aprenda a manejar el negocio para que pueda ganar dinero.";
                    tekst3 = "Mientras ve TV, se entera del torneo de box Fists For Fighting." + '\n' + "Cree que es una gran opurtunidad de demostrarle a su padre " + '\n' + "lo que puede lograr en el boxeo.";
                    tekst4 = "" + PlayerName + " entrena duro para competir en el toreno," + '\n' + "para ganar el premio y además la aprobación de su padre.";
                }
            }
            else if (end_game == true)
            {
                if (language == "eng")
                {
                    tekst1 = "" + PlayerName + " profits to gain the tournament, in spite of facing" + '\n' + "fighters of greater size and weight than him. " + '\n' + "During all these fights he demonstrate force and valor. ";
                    tekst2 = "He demonstrates to his father that he can be a great boxer," + '\n' + "with which to gain his respect and his affection." + '\n' + "Now his father is proud of him, and he supports" + '\n' + "him so that he continues boxing.";
                }
                else if (language == "esp")
                {
                    tekst1 = "" + PlayerName + " logro ganar el toreno, apesar de enfrentarse a peleadores" + '\n' + "de mayor tamaño y peso que él. Durante todas estas " + '\n' + "peleas demostro fuerza y valentia.";
                    tekst2 = "Le demostró a su padre ser un gran boxeador, con lo que se ganó " + '\n' + "su respeto y su cariño. Ahora su padre se muestra orgulloso de él," + '\n' + " y le da su apoyo para que continue boxeando.";
                }
            }
        }


        // Index 2, using 3german_intro and 3ger_end.
        if (player == 2)
        {//trzecia postac z listy
            if (end_game == false)
            {
                if (language == "eng")
                {
                    tekst1 = "" + PlayerName + " is of German origin, and lives in Berlin." + '\n' + "He is a solitary man, of strong character, and temperament.";
                    tekst2 = "" + PlayerName + ", he likes to participate in street fights, so that he can" + '\n' + " demonstrate all his force and in addition to gain " + '\n' + "respect, and  on occasions to win money. ";
                    tekst3 = "While he rested in his house, he heard about the match" + '\n' + "Fists for Fighting, and he didn´t doubt about participating, " + '\n' + "to demonstrate to them all who he is, the strong one and " + '\n' + "in addition to able to gain worldwide fame like a frightening fighter.";
                    tekst4 = "This will be moment for letting leave all that fury that he has inside," + '\n' + "and taking it to crown himself the best fighter of the match.";
                }
                else if (language == "esp")
                {
                    tekst1 = "" + PlayerName + " es de origen Alemán, vive en la cuidad de Berlin. " + '\n' + "Es un hombre solitario, de carácter fuerte, y temperamental.";
                    tekst2 = "A " + PlayerName + ", le gusta participar en peleas callejeras, por que así, " + '\n' + "puede demostrar toda su fuerza y además ganar respeto," + '\n' + " y en ocaciones hasta dinero.";
                    tekst3 = "Mientras descansaba, se entero del torneo Fists For Figthing," + '\n' + " y no dudo en participar, para demostrarles a todos que " + '\n' + "el es el ms fuerte y ademÁs poder ganar fama mundial " + '\n' + "como un peleador temible.";
                    tekst4 = "Será momento de dejar salir toda esa furia que lleva dentro," + '\n' + "que lo lleve a coronarse como el mejor peleador del torneo.";
                }
            }
            else if (end_game == true)
            {
                if (language == "eng")
                {
                    tekst1 = "So and he had proposed " + PlayerName + ", he has defeated all his rivals," + '\n' + "unloading in each blow all his fury against each" + '\n' + "one of his opponents, and causing them serious injuries.";
                    tekst2 = "After winning the match, " + PlayerName + " decides to travel" + '\n' + "around the world, attending each match that could be challenging" + '\n' + "with famous and dangerous boxers of each country.";
                }
                else if (language == "esp")
                {
                    tekst1 = "Tal y como se lo había propuesto " + PlayerName + ", ha derrotado a" + '\n' + "todos sus rivales, descargo en cada golpe toda su furia contra" + '\n' + " cada uno de sus oponentes, causandoles serias lesiones.";
                    tekst2 = "Después de ganar el torneo, " + PlayerName + " decidió viajar por el mundo," + '\n' + " asistiendo a cada torneo que podía, retando a los boxeadores" + '\n' + " más famosos y peligrosos de cada Paìs.";
                }
            }
        }





        // Index 3, using 4eng_intro and 4eng_end.
        if (player == 3)
        {//czwarta postac z listy
            if (end_game == false)
            {
                if (language == "eng")
                {
                    tekst1 = "" + PlayerName + " is a wealthy and famous man in London. In spite of this," + '\n' + "" + PlayerName + " does not feel satisfied with his life," + '\n' + " he feels alone and empty, so much that he feels all " + '\n' + "he has got in life is also empty.";
                    tekst2 = "Trying to look for a solution to this emptiness that he feels, he looks" + '\n' + " for a challenge in his life that will make him wake up again," + '\n' + " that forces him to make an effort and to give everything " + '\n' + "he has obtained for get his goal.";
                    tekst3 = "He finds his answer on the TV, Fists for Fighting, a match in which be " + '\n' + "can find the challenge that he is looking for," + '\n' + " to put his life in order again.";
                    tekst4 = "" + PlayerName + " decides to enter the tournament, so he begins his training " + '\n' + "with only one objective in mind : To gain the title.";
                }
                else if (language == "esp")
                {
                    tekst1 = "" + PlayerName + " es un hombre adinerado y famoso en la ciudad de Londres." + '\n' + " A pesar de esto, " + PlayerName + " no se siente satisfecho " + '\n' + "con su vida, se siente solo y vacío, por que siente que lo" + '\n' + " ha logrado todo en su vida.";
                    tekst2 = "Tratando de buscar una solución a este vacío que siente, busca un reto" + '\n' + " en su vida que lo haga despertar otra vez, que le obligue a " + '\n' + "esforzarse y dar todo de si para lograr su meta.";
                    tekst3 = "La respuesta la encuentra en la TV, Fists for Figthing, un torneo en " + '\n' + "el que puede encontrar el reto que busca, para reestrenar su vida.";
                    tekst4 = "" + PlayerName + " decide entrar al torneo, así que comienza sus" + '\n' + "entrenamientos con un único objetivo en mente: Ganar el torneo.";
                }
            }
            else if (end_game == true)
            {
                if (language == "eng")
                {
                    tekst1 = "A goal he truly wanted, he won the championship, has demonstrated hi"+ '\n' + "is the best in each o his fights and to once"+ '\n' + "again feel the satisfaction of obtaining his objective.";
                    tekst2 = "Later after receiving his prize, he decides to create a foundation to" + '\n' + "help people, since economically he wanted for nothing." + '\n' + "Once he feels happy again, because in addition now he is  able" + '\n' + "to help other people by means of this new foundation.";
                }
                else if (language == "esp")
                {
                    tekst1 = "Una meta más que consigue, ha ganado  el campeonato, se ha" + '\n' + "demostrado ser el mejor en cada una de sus peleas y sentir" + '\n' + "una vez más la satisfacción de conseguir su objetivo.";
                    tekst2 = "Después de recibir su premio, decidió crear una fundación de ayuda" + '\n' + "a las personas, ya que económicamente no le hace falta nada." + '\n' + " Se siente feliz nuevamente con lo que a conseguido personalmente," + '\n' + " y de poder ayudar a otras personas por medio de la nueva fundación.";
                }
            }
        }




        // Index 4, using 5usaw_intro and 5usaw_end.
        if (player == 4)
        {//piąta postac z listy
            if (end_game == false)
            {
                if (language == "eng")
                {
                    tekst1 = "" + PlayerName + " lives in the state of Utah. He is an intelligent man and " + '\n' + "worker who loves the challenge, but has not had much luck with" + '\n' + "his money situation. in spite of begin an expert software developer.";
                    tekst2 = "At the moment " + PlayerName + " is having a great moment in his personal life." + '\n' + " He is in love with his fiancée, and it has already " + '\n' + "asked her to marry him. Nevertheless, he wants to have a unique " + '\n' + "wedding for his fiancée, but does not have money sufficient.";
                    tekst3 = "At the moment that he think what he could do, there appeared" + '\n' + "a spot on the TV, announcing Fists For Fighting, and after thinking and" + '\n' + "meditating about it awhile he thought on that was the way in which he" + '\n' + " could make sufficient money for his wedding. So he decided to enter.";
                    tekst4 = "With this idea in mind," + PlayerName + " trains his mind and body so as to " + '\n' + "gain the victory in the match. This demonstrates ro his fianceé" + '\n' + "how much he loves her and to win one more challenge in his life.";
                }
                else if (language == "esp")
                {
                    tekst1 = "" + PlayerName + " vive en la ciudad de Utah. Es un hombre inteligente " + '\n' + "y trabajador que ama los retos , pero no ha tenido mucha suerte" + '\n' + "con su economía, a pesar de ser un experto programador de software.";
                    tekst2 = "Actualmente " + PlayerName + " vive un gran momento en su vida personal. " + '\n' + "Se encuentra enamorado de su novia, y ya le ha pedido matrimonio." + '\n' + " Sin embargo, el quiere darle una boda única a su novia," + '\n' + " pero no tiene el dinero suficiente.";
                    tekst3 = "En el momento que a pensaba que podía hacer, apareció un comercial " + '\n' + "en la TV anunciando Fists For Figthing, y después de pensarlo" + '\n' + " y meditarlo durante un rato, pensó que era la manera en la que" + '\n' + " podía ganar el dinero suficiente para su boda. Así que decidió entrar.";
                    tekst4 = "Con esta idea en mente, " + PlayerName + " entrena su mente y su cuerpo para " + '\n' + "lograr la victoria en el torneo, demostrarle a su novia cuanto" + '\n' + " la ama, y de paso, lograr un reto mas en su vida.";
                }
            }
            else if (end_game == true)
            {
                if (language == "eng")
                {
                    tekst1 = "Thanks to the great motivation on the part of his fiancée, and to their" + '\n' + "intelligence and perseverance, " + PlayerName + " crowned" + '\n' + "champion of Fists For Fighting.";
                    tekst2 = "Finally he obtained the money for the great wedding that he had " + '\n' + "promised his fiancée. Finally he could marry the woman who" + '\n' + "he loved so much, and now he considers to " + '\n' + "follow boxing, or invest in his own company.";
                }
                else if (language == "esp")
                {
                    tekst1 = "Gracias a su gran motivación por parte de su novia, a su inteligencia" + '\n' + " y perseverancia " + PlayerName + " se corona como campeón" + '\n' + " de Fists for Fighting.";
                    tekst2 = "Finalmente obtuvo el dinero para esa gran boda que había prometido," + '\n' + " por fin pudo casarse con la mujer que tanto ama. Y ahora " + '\n' + "considera si seguirá boxeando, o invertirá en su propia empresa.";
                }
            }
        }




        // Index 5, using 6usab_intro and 6usab_end.
        if (player == 5)
        {//szosta postac z listy
            if (end_game == false)
            {
                if (language == "eng")
                {
                    tekst1 = "" + PlayerName + " is from Chicago City. As a boy he had great interest" + '\n' + "in sports and started to dedicate himself to boxing. Soon," + '\n' + " the hard training demonstrated that he was ready for great things," + '\n' + " and could be a professional. ";
                    tekst2 = "But a horrible accident stopped his career, and it was probable that " + '\n' + "he could not return to boxing. Thanks to much effort ad care," + '\n' + " he recovers little by little. In spite of everything, all " + '\n' + "he wanted was to return to the Ring.";
                    tekst3 = "While in the gym and annoucement caught his attention." + '\n' + "It was Fists for Fighting, here was the possibility of returning to " + '\n' + "the Ring, to prove to himself that he could realize this challenge." + '\n' + " So without doubt, "+PlayerName+" sings to the match.";
                    tekst4 = "Now he trains hard to recover all his abilities, and to overcome" + '\n' + "his opponents and once and for all to forget the accident that" + '\n' + "hurt him so much.";
                }
                else if (language == "esp")
                {
                    tekst1 = "" + PlayerName + " es de la ciudad de Chicago, desde niño tuvo gran interés" + '\n' + " en el deporte, y comenzó a dedicarse al boxeo. Entreno duro y pronto " + '\n' + "demostró que estaba listo para cosas grandes, y ser profesional.";
                    tekst2 = "Pero un horrible accidente freno su carrera, y había" + '\n' + "probabilidades de que no pudiera volver a boxear. Gracias a mucho" + '\n' + "esfuerzo y cuidados, se recupero poco a poco. A pesar de todo, " + '\n' + "lo que el quería era volver a subir a un ring.";
                    tekst3 = "Mientras se encontraba en el gym un anuncio llamo su atención, " + '\n' + "era Fists for Figthing, esta era la posibilidad de volver al ring, " + '\n' + "de probarse a si mismo que podía realizar este reto. " + '\n' + "Así que sin dudarlo " + PlayerName + " se inscribió al torneo.";
                    tekst4 = "Ahora entrena duro para recuperar todas sus habilidades, y vencer" + '\n' + "a sus oponentes y de una vez por todas olvidar ese accidente que " + '\n' + "tanto lo ha lastimado.";
                }
            }
            else if (end_game == true)
            {
                if (language == "eng")
                {
                    tekst1 = "Like in the old time, he made dust of his rivals demonstrating that " + '\n' + "he was a total athlete, and who´s old injury was history." + '\n' + "One who becomes a champion of Fists For Fighting.";
                    tekst2 = "Now " + PlayerName + " is looking for the best fighters worldwide, " + '\n' + "and defends his championship with success. He is dedicated" + '\n' + "completely to boxing as he has always wanted.";
                }
                else if (language == "esp")
                {
                    tekst1 = "Como en los viejos tiempos, hizo polvo a sus rivales, demostró que es" + '\n' + " todo un atleta, y que aquella lesión era historia." + '\n' + " Se convirtió en el campeón Fists for Figthing.";
                    tekst2 = "Ahora " + PlayerName + " es buscado por los mejores peleadores de todo el" + '\n' + " mundo, y defiende su campeonato con éxito. Se dedica " + '\n' + "completamente al box, tal y como siempre quiso.";
                }
            }
        }




        // Index 6, using 7bra_intro and 7bra_end.
        if (player == 6)
        {//siodma postac z listy
            if (end_game == false)
            {
                if (language == "eng")
                {
                    tekst1 = "" + PlayerName + " had something bad happen. While his wife and son " + '\n' + "traveled to Rio de Janeiro to be with him, they suffered an accident." + '\n' + "The bus they traveled on crashed in to a trailer." + '\n' + " His wife died.";
                    tekst2 = "His son need an operation. But " + PlayerName + " does not have the money " + '\n' + "to be able to pay for the operation." + PlayerName + " is desperate," + '\n' + " if his son is not operated on it´s possible he may never walk again.";
                    tekst3 = "On the TV they were announcing a match, Fists for Fighting, where he" + '\n' + " could make the money he needs for the operation of his son." + '\n' + "He decides to enter the match, it´s the opportunity that he" + '\n' + "hopes to be able to help his son, and to alleviate the loss of his wife.";
                    tekst4 = "" + PlayerName + " trains hard to be able to compete in the match, always " + '\n' + "having in his mind his son and his wife. they would always" + '\n' + " be part on the force that he needs to be able to win this match";
                }
                else if (language == "esp")
                {
                    tekst1 = "" + PlayerName + " está pasando por un mal momento. Mientras su esposa " + '\n' + "e hijo viajaban a Rio de Janeiro para encontrarse con el, " + '\n' + "sufrieron un accidente. El autobús donde viajaban choco" + '\n' + "con un trailer y su esposa murió.";
                    tekst2 = "Su hijo necesita una operación con urgencia. Pero " + PlayerName + "" + '\n' + " no tiene el dinero para poder pagar la operación. " + PlayerName + "" + '\n' + " está desesperado, por que si su hijo no es operado," + '\n' + "no podrá volver a caminar nunca."; 
                    tekst3 = "En la TV están anunciando un torneo, Fists for Figthing, donde" + '\n' + "puede ganar el dinero que necesita para la operación de su hijo." + '\n' + " "+ PlayerName + " decide entrar al torneo, es la oportunidad que espera" + '\n' + "para poder ayudar a su hijo, y para aliviar la perdida de su esposa.";
                    tekst4 = "" + PlayerName + " entrena fuerte para poder competir en el torneo, siempre " + '\n' + "teniendo en mente a su hijo y a su esposa que serán parte " + '\n' + "de la fuerza que necesita para poder ganar este torneo.";
                }
            }
            else if (end_game == true)
            {
                if (language == "eng")
                {
                    tekst1 = "By force of will and the love of his son have taken " + PlayerName + "" + '\n' + "to defeat each one of his opponents. He has demonstrated this," + '\n' + "and has risen with each victory fist by fist.";
                    tekst2 = "" + PlayerName + " obtained the money for the operation of his son. " + '\n' + "Now his son can walk, " + PlayerName + " feels satisfied by his effort, " + '\n' + "and now he is enjoying taking walks and seeing his son grow up.";
                }
                else if (language == "esp")
                {
                    tekst1 = "La fuerza de voluntad y el amor por su hijo han llevado a " + '\n' + "" + PlayerName + " a derrotar a cada uno de sus oponentes. Ha demostrado" + '\n' + "de que está hecho, y se ha levantado con la victoria puño por puño.";
                    tekst2 = "" + PlayerName + " obtuvo el dinero para la operación de su hijo, ahora "+'\n' + "su hijo puede caminar, "+ PlayerName+" se siente satisfecho por "+'\n'+ "su esfuerzo, y  ahora se disfruta paseando y viendo crecer a su hijo.";
                }
            }
        }




        // Index 7, using 8russ_intro and 8russ_end.
        if (player == 7)
        {//osma postac z listy
            if (end_game == false)
            {
                if (language == "eng")
                {
                    tekst1 = "" + PlayerName + " lives in Moscow Russia. In spite of having been born in" + '\n' + "a very rich family, at moment " + PlayerName + " does not have a cent," + '\n' + " but he has many problems. All because of his addiction to betting. ";
                    tekst2 = "While he does a little training, several people try to get back " + '\n' + "the money owned on his debts by force.";
                    tekst3 = "Later, ater many tries, one of these men offer to train "+PlayerName + " so" +'\n'+ " that he could enter in Fists for Fighting, to win "+'\n'+ "the tournament  and to be able to have the money necessary" + '\n' + "to pay off all.";
                    tekst4 = "When seeing that the only available option was this, " + PlayerName + "" +'\n'+ "accepted. Now he trains hard to be able to pay his debts.";
                }
                else if (language == "esp")
                {
                    tekst1 = "" + PlayerName + " vive en Moscú Rusia. A pesar de haber nacido en una" + '\n' + " familia millonaria, actualmente "+ PlayerName + " no tiene ni un centavo," + '\n' + " pero si tiene muchos problemas. Todo por su adicción a las apuestas.";
                    tekst2 = "Mientras realizaba un poco de entrenamiento, llegaron" + '\n' + "varias personas a tratar de cobrar estas deudas por la fuerza. ";
                    tekst3 = "Después de muchos reclamos uno de estos hombres se ofreció para" + '\n' + "entrenar a "+ PlayerName + ", para que pudiera entrar a Fists for Figthing,"+ '\n' + " ganar el torneo, y poder tener el dinero necesario"+ '\n' + "para pagarle a todos.";
                    tekst4 = "Al ver que era su única opción, "+PlayerName+" acepto. Y ahora entrena "+ '\n'+"fuerte para poder pagar sus deudas";
                }
            }
            else if (end_game == true)
            {
                if (language == "eng")
                {
                    tekst1 = "He has won it. Now he has the  championship in his hands, " + '\n' + "he faced strong fighters, but thanks to still will, " + '\n' + "profit comes to them, and his could get the money "+'\n'+ "to pay all his debts from gambling.";
                    tekst2 = "" + PlayerName + " make payments until he has paid off the last cent" + '\n' + "that he owes, and still have a little money to begin again." + '\n' + "Also to quit his addiction to gambling and to live his life in peace.";
                }
                else if (language == "esp")
                {
                    tekst1 = "Lo ha logrado. Ahora tiene el campeonato en sus manos, enfrento " + '\n' + "a duros peleadores, pero gracias a su voluntad de acero " + '\n' + "logro vencerlos, y pudo obtener el dinero para poder pagar "+'\n'+"todas sus deudas de juego.";
                    tekst2 = ""+PlayerName+" pago hasta el último centavo que debía, y pudo quedarse " + '\n' + "con un poco de dinero para comenzar de nuevo, " +'\n'+ "olvidar su adicción al juego y vivir tranquilo.";
                }
            }
        }




        // Index 8, using 9ita_intro and 9ita_end.
        if (player == 8)
        {//dziewiąta postac z listy
            if (end_game == false)
            {
                if (language == "eng")
                {
                    tekst1 = "" + PlayerName + " lives in Milan. It's a fan and practitioner of Boxing." + '\n' + "restaurant owner of his family heritage.";
                    tekst2 = "As usual, the business had a bad streak. " + '\n' + " His worried mother asked what they would do, because they needed"+ '\n'+ "to keep renewing your business.";
                    tekst3 = "" + PlayerName + " seeking a solution learned Fists For Fighting"+ '\n'+ "tournament and decided to enter. After all, he knows he has what" + '\n' + "it takes to win and save his business.";
                    tekst4 = "" + PlayerName + " will prove that your hobby is not only a hobby"+ '\n' + "and take him to succeed.";
                }
                else if (language == "esp")
                {
                    tekst1 = "" + PlayerName + " vive en Milán. Es un aficionado y practicante del Boxeo." + '\n' + "Dueño de un restaurante herencia de su familia.";
                    tekst2 = "Como suele suceder, el negocio tuvo una mala racha." + '\n' + "Su madre preocupada le preguntó qué harían;" + '\n' + "pues necesitaban renovarse para no perder su negocio.";
                    tekst3 = "" + PlayerName + " buscando una solución se enteró del torneo" + '\n' + "Fists For Fighting y decidió entrar. Después de todo él sabe que" + '\n' + "tiene lo que se necesita para ganar y así salvar su negocio.";
                    tekst4 = "" + PlayerName + " probará que su afición no solo es un pasatiempo" + '\n' + "y lo llevara a triunfar.";
                }
            }
            else if (end_game == true)
            {
                if (language == "eng")
                {
                    tekst1 = "What has been achieved. And you are sure that this could be the beginning of a new career";
                    tekst2 = "With the tournament win " + PlayerName + " has saved their business and supported his new victory is sure it will grow.";
                }
                else if (language == "esp")
                {
                    tekst1 = "Lo ha logrado. Y está seguro de que este podría ser" + '\n' + "el comienzo de una nueva carrera.";
                    tekst2 = "Con el torneo ganado " + PlayerName + " ha salvado su negocio y" + '\n' + "apoyado con su nuevo triunfo está seguro de que lo hará crecer.";
                }
            }
        }





        // Index 9, the highest index MatIntro and MatEnd can serve; it uses 10phil_intro and
        // 10phil_end.
        if (player == 9)
        {//dziesiąta postac z listy
            if (end_game == false)
            {
                if (language == "eng")
                {
                    tekst1 = "" + PlayerName + " was born in Manila Philippines and lost his parents" + '\n' + "at an early age. A boy of good heart, it made \u200B\u200Bhim get" + '\n' + "into trouble because not stand the bullies" + '\n' + "and found himself in constant fighting.";
                    tekst2 = "One day a box trainer offered to train the boys from the" + '\n' + "orphanage to focus their energies on sport and discovered the great" + '\n' + "potential of "+ PlayerName+" so he decided to train him" + '\n' + "thoroughly to excel.";
                    tekst3 = "After much training and hard work he's ready to prove it can" + '\n' + "reach top and when he learned of the tournament Fists For Fighting " + '\n' + "knew it was his chance to prove it.";
                    tekst4 = "" + PlayerName + " is ready to show his coach and friend," + '\n' + "that every effort was not in vain.";
                }
                else if (language == "esp")
                {
                    tekst1 = "" + PlayerName + " nació en Manila Filipinas y perdió a sus padres" + '\n' + "desde muy pequeño. Un chico de buen corazón, mismo que le" + '\n' + "hacía meterse en problemas pues no soportaba" + '\n' + "a los abusones y se veía envuelto en peleas constantes.";
                    tekst2 = "Un buen día un entrenador de box se ofreció a  entrenar a los chicos" + '\n' + "del orfanato para enfocar sus energías en el deporte," + '\n' + "y descubrió el gran potencial de " + PlayerName + ", así que" + '\n' + "decidió entrenarlo a fondo para sobresalir.";
                    tekst3 = "Después de mucho entrenamiento y duro trabajo él está listo" + '\n' + "para demostrar que puede llegar a cima y cuando se enteró del"+ '\n'+ "torneo Fists for Fighting supo que era su oportunidad "+'\n'+"de probarlo";
                    tekst4 = "" + PlayerName + " está listo para mostrarle a su entrenador y "+ '\n'+ "amigo que todo su esfuerzo no ha sido en vano.";
                }
            }
            else if (end_game == true)
            {
                if (language == "eng")
                {
                    tekst1 = "What has been achieved. With his first major tournament win he is" + '\n' + "  he is sure going to go for more because this is where it belongs";
                    tekst2 = "With the tournament win " + PlayerName + " has gained fame and is" + '\n' + "being sought to run for other titles.";
                }
                else if (language == "esp")
                {
                    tekst1 = "Lo ha logrado. Con su primer gran torneo ganado el está seguro" + '\n' + "de que ira por más porque aquí es donde pertenece.";
                    tekst2 = "Con el torneo ganado " + PlayerName + " ha logrado fama y es" + '\n' + "buscado para contender por otros títulos.";
                }
            }
        }
      
        // The intro starts its first move at once; the ending waits in wait_end instead and only
        // then moves the camera.
        if (end_game == false)
        {
            poz_camera = new Vector3(21f, 49f, 0f);
            // Moves the camera to (21, 49, 0) under id anim1, with 0.1 as the last MoveTo
            // argument. When Finished reports anim1, end_anim starts the next_move chain.
            Animate.Instance.MoveTo("anim1", camera.transform, poz_camera, 0.1f);
        }
        else if(end_game == true)
        {
            // The ending's camera move and caption change are timed from this call.
            StartCoroutine("wait_end");
        }

     

        // Both sequences open on tekst1, shown before any move finishes; later captions are set by
        // next_move or pokaz_test_end.
        tekst.text = tekst1;//zmieniamy treśc na zmienną tekst1, proste przypisanie
    }

    /// <summary>
    /// Loads the sequence's clip by the same name as the background and plays it after 0.2 seconds.
    /// For player 3 in an ending, the path is sounds/ComicStory/4eng_end.
    /// </summary>
    IEnumerator muzaa()
    {
        yield return new WaitForSeconds(0.2f);
        if (end_game == true)
        {
            // The clip is assigned through muza.audio, the AudioSource on muza's GameObject, and
            // muza.Play then starts playback.
            muza.audio.clip = (AudioClip)Resources.Load("sounds/ComicStory/" + MatEnd[player]);
            muza.Play();
        }
        else if (end_game == false)
        {
            muza.audio.clip = (AudioClip)Resources.Load("sounds/ComicStory/" + MatIntro[player]);
            muza.Play();
        }
    }



    /// <summary>
    /// Ending timeline: after two seconds, the camera moves to (21, 31.8, 0) under id anim1 and
    /// pokaz_test_end starts at the same moment. When that move finishes, end_anim still schedules
    /// next_move, which does nothing because end_game is true.
    /// </summary>
    IEnumerator wait_end()
    {
        yield return new WaitForSeconds(2.0f);
        poz_camera = new Vector3(21f, 31.8f, 0f);
        Animate.Instance.MoveTo("anim1", camera.transform, poz_camera, 0.065f);
        StartCoroutine(pokaz_test_end());
    }
    /// <summary>
    /// Shows tekst2 eight seconds after wait_end starts it and calls startLoading eight seconds
    /// later. Counted from Start, that is about 10 and 18 seconds, and the scene changes 0.1
    /// seconds after that inside loading, unless a tap got there first.
    /// </summary>
    IEnumerator pokaz_test_end()
    {
        yield return new WaitForSeconds(8.0f);
        tekst.text = tekst2;
        yield return new WaitForSeconds(8.0f);
        // If a tap has already started loading, loadingBool makes this call do nothing.
        startLoading();
    }




    /// <summary>
    /// Handler for Animate.Instance.Finished. Any id other than anim4 schedules next_move, which
    /// only acts on anim1 to anim3 during an intro. anim4, the last intro move, goes to
    /// startLoading.
    /// </summary>
    void end_anim(string id)
    {
        // A white_alpha id starts loading directly for either language value, without going
        // through startLoading, so loadingBool is neither checked nor set on this path. The same
        // id then also reaches next_move below, where it matches no branch.
        if(id == "white_alpha"){
            if (boxMenu.Language() == 0)
            {
                StartCoroutine("loading");
            }
            else if (boxMenu.Language() == 1)
            {
                StartCoroutine("loading");
            }
        }

        if (id != "anim4")
        {
            StartCoroutine(next_move(id));
        }
        else if (id == "anim4")
        {
            startLoading();
        }
    }

   

    /// <summary>
    /// Advances the intro one page per finished move: anim1 leads to (-1, 21) with tekst2, anim2 to
    /// (44, 22) with tekst3, and anim3 to (18, -15) with tekst4, each started under the next id.
    /// The 0.01-second wait issues the next MoveTo on a later frame, outside the Finished handler.
    /// </summary>
    IEnumerator next_move(string id)
    {
        yield return new WaitForSeconds(0.01f);
        if (end_game == false)
        {
            if (id == "anim1")
            {
                // Only x and y change; z stays 0 from the anim1 target set in Start.
                poz_camera.x = -1f;
                poz_camera.y = 21f;

                Debug.Log(poz_camera);
                // Each caption changes as its camera move begins, so it shows for the whole move.
                tekst.text = tekst2;
               
                Animate.Instance.MoveTo("anim2", camera.transform, poz_camera, 0.09f);
            }

            if (id == "anim2")
            {
                poz_camera.x = 44f;
                poz_camera.y = 22f;
               
               

                Debug.Log(poz_camera);
                // Third caption, shown while the camera moves under id anim3.
                tekst.text = tekst3;
               
                Animate.Instance.MoveTo("anim3", camera.transform, poz_camera, 0.09f);
            }

            if (id == "anim3")
            {
                poz_camera.x = 18f;
                poz_camera.y = -15f;

          
                Debug.Log(poz_camera);
                // Last intro caption; it stays up until anim4 finishes or a tap loads the next
                // scene.
                tekst.text = tekst4;

                // anim4 is the last id in the chain; its finish makes end_anim call startLoading.
                Animate.Instance.MoveTo("anim4", camera.transform, poz_camera, 0.09f);
            }
        }
    }


  

    /// <summary>
    /// Positions, scales and re-materials the background and snaps the camera to its start,
    /// choosing intro or ending values from end_game; numer indexes MatIntro or MatEnd. The intro
    /// page is drawn at scale 102.4, twice the ending's 51.2, and the camera starts at (0, 51, -10)
    /// or (21, 51, -10).
    /// </summary>
    private void show_bkg(int numer)
    {
       
        if (end_game == false)
        { 
            bkg.gameObject.transform.position = new Vector3(24f, 16f, 19f);
            bkg.gameObject.transform.localScale = new Vector3(102.4f, 102.4f, 1f);
            // bkg.renderer is the Renderer on the background object; the material name matches the
            // clip name that muzaa loads.
            bkg.renderer.material = (Material)Resources.Load("comic_story/Materials/" + MatIntro[numer]);
            poz_cam_start = new Vector3(0f, 51f, -10f);
            // Uses the camera on this component's own GameObject, the same transform that every
            // MoveTo call in this class animates.
            camera.transform.position = poz_cam_start;
        }
        // A separate test rather than else; end_game does not change between the two tests, so
        // only one block runs.
        if (end_game == true)
        {
            bkg.gameObject.transform.position = new Vector3(21.2f, 41.5f, 19f);
            bkg.gameObject.transform.localScale = new Vector3(51.2f, 51.2f, 1f);
            bkg.renderer.material = (Material)Resources.Load("comic_story/Materials/" + MatEnd[numer]);
            poz_cam_start = new Vector3(21f, 51f, -10f);
            camera.transform.position = poz_cam_start;
        }

    }

    /// <summary>
    /// One-second gate that must pass before taps can skip the sequence.
    /// </summary>
    private IEnumerator wait()
    {
        yield return new WaitForSeconds(1f);
        ready = true;//sprawdzamy czas w update 
    }



    
    /// <summary>
    /// Checks touch input every frame once ready is set. Only exactly one touch counts, and the
    /// skip fires when that finger lifts (TouchPhase.Ended), not when it lands. Two or more
    /// simultaneous touches are ignored.
    /// </summary>
    void Update()
    {
        if (ready && Input.touchCount == 1)
        {
            if (Input.GetTouch(0).phase == TouchPhase.Ended)
            {
                // Skips the rest of the sequence. Repeated taps are harmless because startLoading
                // acts only on its first call.
                startLoading();
            }
        }

    }
}
