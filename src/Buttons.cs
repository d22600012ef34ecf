/*
 * Runs a menu action when a single finger lifts on this object's GUI texture, choosing the action
 * by the game object's name so one script serves every button. Screens change by activating and
 * deactivating the groups held in Menu. Fight setup writes values into boxMenu and boxing before a
 * scene loads.
 */
using UnityEngine;

public class Buttons : MonoBehaviour
{
	
	void Start ()
	{

	}
	
	/// <summary>
	/// Picks the opponent from the player number already stored. Above 0 gives opponent 0 and
	/// exactly 0 gives opponent 1, so buttonMex (player 0) faces 1 and buttonJap (player 1) faces
	/// 0. A negative number sets no opponent.
	/// </summary>
	void StartComic()
	{
		if(boxMenu.playerNum()>0){
			boxMenu.OpponentNum(0);
		}
		else if (boxMenu.playerNum()==0){
			boxMenu.OpponentNum(1);
		}
		comicStory.IntroOutro(0);
		boxing.Master(0);
		boxMenu.Num(0);
		Application.LoadLevel("comic_story");
	}
	
	void Update () 
	{
		// A tap counts only when exactly one finger is down and it lifts inside this texture, so
		// multi-touch and drags that end elsewhere do nothing.
		if (Input.touchCount == 1 && Input.touches[0].phase == TouchPhase.Ended && guiTexture.HitTest (Input.touches[0].position)) 
		{
			switch (gameObject.name) 
			{
			 //botones del menu back
			 case "buttonMoreGames":
				Application.LoadLevel("more_games");
				break;
			 case "buttonExit":
				Application.Quit();
				break;
			 // All four pause buttons are destroyed by name, which clears the pause menu in
			 // whichever language it was shown.
			 case "buttonContinueSpanish":
			 case "buttonContinueEnglish":
				gui_box.botones.SetActiveRecursively(true);
				Time.timeScale = 1;
				Destroy(GameObject.Find("buttonContinueSpanish"));
				Destroy(GameObject.Find("buttonContinueEnglish"));
				Destroy(GameObject.Find("buttonMainTitleSpanish"));
				Destroy(GameObject.Find("buttonMainTitleEnglish"));
				gui_box.menuActive=false;
				boxing.pause(false);
				AdMobAndroid.hideBanner(true);
				AdMobAndroid.refreshAd();
				break;
			 case "buttonMainTitleSpanish":
			 case "buttonMainTitleEnglish":
				// Time.timeScale is global and survives a scene load, so it is reset here or the
				// next scene would keep the current scale.
				Time.timeScale = 1;
				Application.LoadLevel("box_menu");
				break;
			
			 //botones del box
			 case "buttonUsaB":
				// Each character button stores its player number before calling StartComic, which
				// reads that number back, so the order matters.
				boxMenu.PlayerName("Fast Fists");
				boxMenu.playerNum(5);
				boxMenu.czyVs(0);
				StartComic();
				break;
			 case "buttonUsaW":
				boxMenu.PlayerName("Cold Mind");
				boxMenu.playerNum(4);
				boxMenu.czyVs(0);
				StartComic();
				break;
			 case "buttonMex":
				boxMenu.PlayerName("The Die Hard");
				boxMenu.playerNum(0);
				boxMenu.czyVs(0);
				StartComic();
				break;
			 case "buttonJap":
				boxMenu.PlayerName("Blue Light");
				boxMenu.playerNum(1);
				boxMenu.czyVs(0);
				StartComic();
				break;
			 case "buttonBraz":
				boxMenu.PlayerName("Steel Soul");
				boxMenu.playerNum(6);
				boxMenu.czyVs(0);
				StartComic();
				break;
			 case "buttonGer":
				boxMenu.PlayerName("Steel Tower");
				boxMenu.playerNum(2);
				boxMenu.czyVs(0);
				StartComic();
				break;
			 case "buttonIta":
				boxMenu.PlayerName("The Breeze");
				boxMenu.playerNum(8);
				boxMenu.czyVs(0);
				StartComic();
				break;
			 case "buttonPhil":
				boxMenu.PlayerName("Thunderbolt");
				boxMenu.playerNum(9);
				boxMenu.czyVs(0);
				StartComic();
				break;
			 case "buttonEng":
				boxMenu.PlayerName("The Knight");
				boxMenu.playerNum(3);
				boxMenu.czyVs(0);
				StartComic();
				break;
			 case "buttonRus":
				boxMenu.PlayerName("The Onrush");
				boxMenu.playerNum(7);
				boxMenu.czyVs(0);
				StartComic();
				break;
			
			
			
			 //Botones del menu para la storia
			 case "buttonStoryEnglish":
			 case "buttonStorySpanish":
				Camera.mainCamera.GetComponent<AudioSource>().clip=Resources.Load("sounds/Menu/charSelect") as AudioClip;
								Camera.mainCamera.GetComponent<AudioSource>().Play();
								
				Menu.MenuLanguage.SetActiveRecursively(false);				
				Menu.MenuTitleSpanish.SetActiveRecursively(false);
				Menu.MenuTitleEnglish.SetActiveRecursively(false);
				// Activating the character group recursively turns on both language versions of
				// the select screen, so the version not matching Menu.Language is switched off
				// afterwards.
				Menu.MenuCharacter.SetActiveRecursively(true);
				if(Menu.Language=="English"){
					Menu.MenuCharacter.transform.FindChild("characterSelectSpanish").gameObject.active=false;
				}else{
					Menu.MenuCharacter.transform.FindChild("characterSelectEnglish").gameObject.active=false;
				}
				break;
			
			
			
			
			
			 case "buttonEnglish":
				Menu.Language="English";
				Menu.MenuLanguage.SetActiveRecursively(false);
				Menu.MenuTitleSpanish.SetActiveRecursively(false);
				Menu.MenuTitleEnglish.SetActiveRecursively(true);
				break;
			 case "buttonSpanish":
				Menu.Language="Spanish";
				Menu.MenuLanguage.SetActiveRecursively(false);
				Menu.MenuTitleEnglish.SetActiveRecursively(false);
				Menu.MenuTitleSpanish.SetActiveRecursively(true);
				break;
			
			 case "buttonReturn":
				
				// Steps back one screen. From character select it returns to the title with the
				// start song, and otherwise it goes from the title to the language choice.
				if(Menu.MenuCharacter.active){
					Camera.mainCamera.GetComponent<AudioSource>().clip=Resources.Load("sounds/Menu/startSong") as AudioClip;
					Camera.mainCamera.GetComponent<AudioSource>().Play();
					
					Menu.MenuCharacter.SetActiveRecursively(false);
					if(Menu.Language=="English"){
						Menu.MenuTitleEnglish.SetActiveRecursively(true);
					}else{
						Menu.MenuTitleSpanish.SetActiveRecursively(true);
					}
				}
				else{
					Menu.MenuTitleEnglish.SetActiveRecursively(false);
					Menu.MenuTitleSpanish.SetActiveRecursively(false);
					Menu.MenuLanguage.SetActiveRecursively(true);
				}
				break;
			 case "buttonQuickPlayEnglish":
			 case "buttonQuickPlaySpanish":
				// Quick play loads from a fresh object carrying boxMenu, with Master set to 1 and
				// czyComicStory cleared.
				GameObject boxing1=new GameObject();
				boxing1.AddComponent<boxMenu>();
				boxing.Master(1);
				boxMenu.czyComicStory=false;
				int numPlayer=0, numOpponent=0;
				// Integer Random.Range excludes the upper bound, so each draw is 1 or 2. The loop
				// repeats until the draws differ: for example, 2,2 retries and 1,2 is kept.
				do{
					numPlayer = Random.Range(1,3);
					numOpponent = Random.Range(1,3);
				}while(numPlayer==numOpponent);
				boxMenu.playerNum(numPlayer);
				boxMenu.OpponentNum(numOpponent);
				boxMenu.czyVs(1);
				boxing1.GetComponent<boxMenu>().startLoading();
				break;
			 case "buttonAboutEnglish":
			 case "buttonAboutSpanish":
				Menu.MenuLanguage.SetActiveRecursively(false);				
				Menu.MenuTitleEnglish.SetActiveRecursively(false);
				Menu.MenuTitleSpanish.SetActiveRecursively(false);
				Menu.MenuAbout.transform.FindChild("Credits1").gameObject.active = true;
				break;
			 case "buttonBackground":
				// Each background tap moves the credits forward one page, and the else-if chain
				// allows one step per tap. After page 4 the title for the current language
				// returns, and if no page is active nothing happens.
				if(Menu.MenuAbout.transform.FindChild("Credits1").gameObject.active){
					Menu.MenuAbout.transform.FindChild("Credits1").gameObject.active = false;
					Menu.MenuAbout.transform.FindChild("Credits2").gameObject.active = true;
				}else if(Menu.MenuAbout.transform.FindChild("Credits2").gameObject.active){
					Menu.MenuAbout.transform.FindChild("Credits2").gameObject.active = false;
					Menu.MenuAbout.transform.FindChild("Credits3").gameObject.active = true;
				}else if(Menu.MenuAbout.transform.FindChild("Credits3").gameObject.active){
					Menu.MenuAbout.transform.FindChild("Credits3").gameObject.active = false;
					Menu.MenuAbout.transform.FindChild("Credits4").gameObject.active = true;
				}else if(Menu.MenuAbout.transform.FindChild("Credits4").gameObject.active){
					Menu.MenuAbout.SetActiveRecursively(false);
					if(Menu.Language=="English"){
						Menu.MenuTitleEnglish.SetActiveRecursively(true);
					}else{
						Menu.MenuTitleSpanish.SetActiveRecursively(true);
					}
				}
				break;
			 default:
				
				break;
			}
		}	
	}
	
}
