/*
 * Drives the fight HUD and pause menu: HP and super-move bars scaled along x, guard counters with
 * a countdown, round and combo digits shown as Animation2D frames, and the pause, how-to and
 * leave-to-menu flow. Start wires the pause sprite's TouchDown to klik_menu and subscribes
 * animFinished to Animate.Finished. animFinished chains the guard countdown steps and shrinks the
 * combo pop-up when their scale tweens end. Update only runs MenuGame, which reads touches while
 * the static menuActive or the how-to pages are on. Other code drives the bars by setting fields
 * such as ComboCount or the StanGuard counts and then calling the public show methods.
 */
using UnityEngine;

using System.Collections;

public class gui_box : MonoBehaviour {
	#region HP
	public boxing box;
	/// <summary>
	/// This is a scratch vector for the HP bars. Each write copies the bar's localScale, changes x
	/// and writes the copy back, because a Transform's scale is a struct property and can't be
	/// changed one component at a time.
	/// </summary>
	private Vector3 posHp = new Vector3( 0f, 0f, 0f);
	public Transform HpBarLeft;
	public Transform HpBarRight;
	#endregion HP
	
	#region GUARDS
	public Animation2D GuardCountLeft;
	public Animation2D GuardCountRight;
	public int StanGuardLeft = 5; 
	public int StanGuardRight = 5;
	/// <summary>
	/// This is the target scale of the guard countdown digit, which grows to it from zero at each
	/// step.
	/// </summary>
	private Vector3 guardTimeScale = new Vector3( 0.5f, 0.5f, 1 );
	private int guardTimeCountLeft = 3;
	private int guardTimeCountRight = 3;
	#endregion GUARDS
	
	#region SUPER_MOVE
	public Transform SuperMoveBarLeft;
	public Transform SuperMoveBarRight;
	private Vector3 posSuperMove1 = new Vector3( 0f, 0f, 0f);
	private Vector3 posSuperMove2 = new Vector3( 0f, 0f, 0f);
	#endregion SUPER_MOVE
	
	#region ROUNDS_COUNTER
	public Animation2D RoundCountLeft;
	public Animation2D RoundCountRight;
	#endregion ROUNDS_COUNTER
	
	#region MENU
	public Animation2D pause;
	public Animation2D PlayerPicLeft;
	public Animation2D PlayerPicRight;
	public GameObject guiAll;
	public GameObject menuGameGl;
	private Ray ray;
	private RaycastHit hit;
	/// <summary>
	/// Start overwrites this with guiAll's scene position. guiAllPosFake becomes that position 20
	/// units higher, which is where the HUD is parked when hidden.
	/// </summary>
	private Vector3 guiAllPosStart = new Vector3(-24f, -16f, 0f);
	private Vector3 guiAllPosFake = new Vector3( 0f, 0f, 0f);
	#endregion MENU
	
	#region HOW_TO
	public Animation2D howToButton;
	public Animation2D continueButton;
	public Animation2D maintitleButton;
	/// <summary>
	/// This is the index of the how-to page shown. A value of 6 is past the last page and returns
	/// to the pause menu.
	/// </summary>
	private int howToEkran;
	public GameObject semi;
	public GameObject[] howTo= new GameObject[6];
	private Rect rectContinue;
	private Rect rectHowTo;
	private Rect rectMain;
	#endregion HOW_TO
	
	#region COMBO
	public GameObject combo_o;
	public int ComboCount;
	public Animation2D comboCounter;
	public Animation2D comboCounter10;
	private Vector3 comboScaleZero = new Vector3( 0f, 0f, 0f);
	private Vector3 comboScale = new Vector3( 1f, 1f, 1f);
	#endregion COMBO
	
	
	#region STARTLOADING
	public GameObject loading_o;
	public Animation2D loading_txt;
	private bool loadingBool;
	#endregion STARTLOADING
	
	public GameObject white;
	public int licznikSuperMoveLeft;
	public int licznikSuperMoveRight;
	public bool czyPauseMulti = true;
	private bool menuHowTo;
	/// <summary>
	/// This is static so that the static setPause can switch MenuGame's button handling on.
	/// </summary>
	public static bool menuActive;
	
	public bool moznaSuperMove;
	public bool moznaSuperMove2;
	public string superMoveName;
	public string superMoveName2;
	
	public bool reset_left;
	public bool reset_right;
	
	public Animation2D guardTimeLeft;
	public GameObject guardTimeLeft_o;
	public Animation2D guardTimeRight;
	public GameObject guardTimeRight_o;
	
	public static GameObject botones=null;
	
	/// <summary>
	/// loadingBool makes repeated calls start the load only once. timeScale goes back to 1 because
	/// the pause sets it to 0, and WaitForSeconds counts scaled time, so the coroutine would
	/// otherwise never finish.
	/// </summary>
	public void startLoading(){
		
		if(loadingBool==false){
			loadingBool=true;
			Time.timeScale =1;
			menuGameGl.gameObject.SetActiveRecursively(false);
			semi.gameObject.SetActiveRecursively(false);
			loading_txt.gameObject.SetActiveRecursively(true);
			StartCoroutine("loading");
		}
	}
	
	private IEnumerator loading(){
		yield return new WaitForSeconds(0.1f);
		Application.LoadLevel("box_menu");
	}
	
	void Start(){
		loadingBool=false;
		pause.TouchDown += new Animation2DEventHandler( klik_menu );
		
		box = Camera.main.GetComponent(typeof(boxing)) as boxing;
		
		// Remembers the HUD's placed position and moves the HUD 20 units up to the hidden spot;
		// showBars later tweens it back to guiAllPosStart.
		guiAllPosFake = guiAll.transform.position;
		guiAllPosStart = guiAllPosFake;
		guiAllPosFake.y += 20;
		guiAll.transform.position = guiAllPosFake;
		
		// animFinished receives the id of every Animate tween that ends, not only tweens started
		// here, so it filters by id.
		Animate.Instance.Finished += new AnimateEventHandler( animFinished );
		
		combo_o.gameObject.SetActiveRecursively(false);
		GuardCountLeft.gameObject.SetActiveRecursively(false);
		GuardCountRight.gameObject.SetActiveRecursively(false);
		
		// Both HP bars start full at x scale 1, and showHp subtracts damage from that.
		posHp=HpBarLeft.localScale;
		posHp.x=1;
		HpBarLeft.localScale=posHp;
		
		posHp=HpBarRight.localScale;
		posHp.x=1;
		HpBarRight.localScale=posHp;
		
		// This reads box, found on the main camera above, so it must stay after that lookup.
		ShowRoundCount();
	}
	
	/// <summary>
	/// While the how-to pages are up, each new one-finger touch turns a page. While the pause menu
	/// is up, the touch is cast as a ray from the camera named guiCamera, and the tag of the hit
	/// decides the action: continue resumes, maintitle loads the menu scene, and howto opens page
	/// 0.
	/// </summary>
	void MenuGame(){
		// how To ---------------
		if(menuHowTo==true && Input.touchCount==1){
			if(Input.GetTouch(0).phase == TouchPhase.Began ){
				howToEkran++;
				showHowTo();
			}
		}
		
		if(menuActive==true){
			AdMobAndroid.hideBanner(false);
			if(Input.touchCount==1){ 
				ray = GameObject.Find("guiCamera").camera.ScreenPointToRay(new Vector3(Input.GetTouch(0).position.x, Input.GetTouch(0).position.y, 0f)); 
				if(Physics.Raycast(ray, out hit) && hit.transform.tag=="continue"){
					
					boxing.pause( false );
					// Resuming undoes setPause: the HUD returns to its start position and time
					// runs again.
					guiAll.transform.position = guiAllPosStart;
					menuGameGl.gameObject.SetActiveRecursively(false);
					Time.timeScale = 1;
					menuActive=false;
					semi.gameObject.SetActiveRecursively(false);
					if(boxMenu.multi()==2){
						box.Send(502); // odpauzuj drug
					}
					AdMobAndroid.hideBanner(true);
					AdMobAndroid.refreshAd();
				}
				if(Physics.Raycast(ray, out hit) && hit.transform.tag=="maintitle"){
					if(boxMenu.multi()==2){
						box.Send(500); // wyjdz drug
					}
					
					startLoading();
				}
				// Because the how-to check runs before this one, the touch that opens page 0 does
				// not also turn it on the same frame. Clearing menuActive stops the pause buttons
				// from reacting.
				if(Physics.Raycast(ray, out hit) && hit.transform.tag=="howto"){
					howToEkran = 0;
					showHowTo();
					menuGameGl.gameObject.SetActiveRecursively(false);
					menuActive=false;
					menuHowTo = true;
					semi.gameObject.SetActiveRecursively(false);
				}
			}
		}
	}

	/// <summary>
	/// At page 6 it hides every page and brings the pause menu back; with six pages, the loop below
	/// then finds no index 6 and leaves them all hidden. For pages 0 to 5 only the matching page is
	/// shown.
	/// </summary>
	void showHowTo(){
		if(howToEkran == 6){
			menuHowTo = false;
			menuActive=true;
			menuGameGl.gameObject.SetActiveRecursively(true);
			for(int i=0; i<6; i++){
				howTo[i].gameObject.SetActiveRecursively(false);
				semi.gameObject.SetActiveRecursively(true);
			}
		}
		
		for(int i=0; i<howTo.Length; i++){
			if( i == howToEkran ){
				howTo[i].gameObject.SetActiveRecursively(true);
			}
			else if( i != howToEkran ){
				howTo[i].gameObject.SetActiveRecursively(false);
			}
		}
	}
	
	// dodaj do eventu - wywoływane poza gui_box.cs !!!
	public void ukryjGuiMulti(){
		guiAll.transform.position = guiAllPosFake;
	}
	
	/// <summary>
	/// The pause code goes to the other side whenever boxMenu.multi() is 2, but the local pause
	/// happens only when the touched sprite is named pause.
	/// </summary>
	void klik_menu( Animation2D Source ){
		if( czyPauseMulti == true ){
			if(boxMenu.multi()==2){
				box.Send(501); // pauzuj drug
			}
			if(Source.name=="pause"){
				setPause();
			}
		}
	}

	/// <summary>
	/// Freezes the game with timeScale 0 and builds the continue and main-title buttons, whose
	/// names end with Menu.Language. Each rect subtracts half the button size from getSizeW(50) and
	/// getSizeH(60 or 40), so those points are the button centres.
	/// </summary>
	public static void setPause(){
			boxing.pause( true );
			Time.timeScale=0; // pause
			
			// tworzy przyciski z tagami continue, maintitle
			float widthButton = ManagerMenu.getSizeW(30);
			float heightButton = ManagerMenu.getSizeH(11);
			
			GameObject button_continue = ManagerMenu.createButton( "buttonContinue"+Menu.Language, new Rect( ManagerMenu.getSizeW(50)-widthButton/2f, ManagerMenu.getSizeH(60)-heightButton/2f, widthButton, heightButton), GameObject.Find("guiCamera") );
			button_continue.layer=4;
			
			widthButton = ManagerMenu.getSizeW(45);
			
			GameObject button_maintitle = ManagerMenu.createButton( "buttonMainTitle"+Menu.Language, new Rect( ManagerMenu.getSizeW(50)-widthButton/2f, ManagerMenu.getSizeH(40)-heightButton/2f, widthButton, heightButton), GameObject.Find("guiCamera") );
			button_maintitle.layer=4;
			
			// GameObject.Find returns only active objects, so Botones must be active when the game
			// pauses.
			botones=GameObject.Find("Botones");
			botones.SetActiveRecursively(false);
			
			menuActive = true;
	}

	public void ShowPic(){
		
	}
	
	/// <summary>
	/// The frame index is the number of wins minus one, so one win shows frame 0. At zero wins the
	/// counter is hidden.
	/// </summary>
	public void ShowRoundCount(){
		if(box.winRoundPlayer>0){
			RoundCountLeft.SetFrame(box.winRoundPlayer-1);
			RoundCountLeft.gameObject.SetActiveRecursively(true);
		}
		if(box.winRoundPlayer==0){
			RoundCountLeft.gameObject.SetActiveRecursively(false);
		}
		if(box.winRoundPlayer2>0){
			RoundCountRight.SetFrame(box.winRoundPlayer2-1);
			RoundCountRight.gameObject.SetActiveRecursively(true);
		}
		if(box.winRoundPlayer2==0){
			RoundCountRight.gameObject.SetActiveRecursively(false);
		}
	}
	
	/// <summary>
	/// Setting reset_left and reset_right makes the show calls below take their reset branch, which
	/// zeroes the counters and bars and then clears the flags again.
	/// </summary>
	public void restartBars(){
		// reset combo
		ComboCount = 0;
		ShowCombo();
		
		// reset guard
		StanGuardLeft = 5;
		StanGuardRight = 5;
		hideGuardCount("left");
		hideGuardCount("right");
		
		// reset supermove
		moznaSuperMove = false;
		reset_left = true;
		showSuperMoveBarLeft();
		reset_right = true;
		showSuperMoveBarRight();
		
		// reset HP
		 posHp=HpBarLeft.localScale;
		 posHp.x=1;
		 HpBarLeft.localScale=posHp;
		 
		 posHp=HpBarRight.localScale;
		 posHp.x=1;
		 HpBarRight.localScale=posHp;
	}
	
	/// <summary>
	/// One countdown step waits 0.1 s and decrements the count. While the count is still 0 or more,
	/// it shows the new digit, and when that digit's scale tween ends, animFinished is called
	/// again.
	/// </summary>
	private IEnumerator pokazCzasGuardLeft(){
		yield return new WaitForSeconds(0.1f);
		guardTimeCountLeft--;
		if( guardTimeCountLeft >= 0 ){
			ShowGuardTimeLeft( guardTimeCountLeft );
		}
	}
	
	/// <summary>
	/// Shows digit timeCount, which is also its frame index, growing from zero. A new scale tween
	/// on the same transform replaces any running one.
	/// </summary>
	public void ShowGuardTimeLeft( int timeCount ){
		
		guardTimeCountLeft = timeCount;
		
		guardTimeLeft_o.gameObject.SetActiveRecursively(true);
		guardTimeLeft_o.transform.localScale = Vector3.zero;
		guardTimeLeft.SetFrame( timeCount );
		Animate.Instance.ScaleTo( "leftGuardTime", guardTimeLeft_o.transform, guardTimeScale, 0.9f, 0.0f, Ease.EaseInOutBack );
	}
	
	private IEnumerator pokazCzasGuardRight(){
		yield return new WaitForSeconds(0.1f);
		guardTimeCountRight--;
		
		if( guardTimeCountRight >= 0 ){
			ShowGuardTimeRight( guardTimeCountRight );
		}
	}
	
	public void ShowGuardTimeRight( int timeCount ){ 
		
		guardTimeCountRight = timeCount;
		
		guardTimeRight_o.gameObject.SetActiveRecursively(true);
		guardTimeRight_o.transform.localScale = Vector3.zero;
		guardTimeRight.SetFrame( timeCount );
		Animate.Instance.ScaleTo( "rightGuardTime", guardTimeRight_o.transform, guardTimeScale, 0.9f, 0.0f, Ease.EaseInOutBack );
	}
	
	/// <summary>
	/// Below 2 hits the pop-up is hidden. From 2 to 9, comboCounter alone shows the digit. Above 9,
	/// comboCounter10 shows the tens and comboCounter the units: 27 shows frames 2 and 7, and 123
	/// shows 2 and 3, since the tens wrap at 100.
	/// </summary>
	public void ShowCombo(){
		
		if( ComboCount>=2 ){
			combo_o.SetActiveRecursively(true);
			combo_o.transform.localScale = comboScaleZero;
			Animate.Instance.ScaleTo( "comboShow", combo_o.transform, comboScale, 0.5f, 0.01f, Ease.EaseOutBack );
			
			if( ComboCount<=9 ){
				comboCounter.SetFrame(ComboCount);
				comboCounter10.gameObject.SetActiveRecursively(false);
			}
			if( ComboCount>9 ){
				comboCounter10.gameObject.SetActiveRecursively(true);
				
				comboCounter10.SetFrame( (ComboCount/10)%10 );
				comboCounter.SetFrame(ComboCount%10);
			}
		}
		else if( ComboCount < 2 ){
			combo_o.transform.localScale = comboScaleZero;
			combo_o.gameObject.SetActiveRecursively(false);
		}
	}
	
	public void hideGuardCount( string player ){
		if( player == "left" ){
			GuardCountLeft.gameObject.SetActiveRecursively(false);
		}
		if( player == "right" ){
			GuardCountRight.gameObject.SetActiveRecursively(false);
		}
	}
	
	/// <summary>
	/// Shows the remaining guards as frame count minus one. At zero it blocks guarding through
	/// box.moznaGuardPl1 or moznaGuardPl2 and starts the countdown from 3.
	/// </summary>
	public void GuardCount( string player ){
		if( player == "left" ){
			if( StanGuardLeft>0 ){
				GuardCountLeft.gameObject.SetActiveRecursively(true);
				GuardCountLeft.SetFrame( StanGuardLeft-1 );
			}
			if( StanGuardLeft == 0 ){
				GuardCountLeft.gameObject.SetActiveRecursively(false);
				
				box.moznaGuardPl1 = false;
				ShowGuardTimeLeft( 3 );
			}
		}
		
		if( player == "right" ){
			if( StanGuardRight>0 ){
				GuardCountRight.gameObject.SetActiveRecursively(true);
				GuardCountRight.SetFrame( StanGuardRight-1 );
			}
			if( StanGuardRight == 0 ){
				
				box.moznaGuardPl2 = false;
				ShowGuardTimeRight( 3 );
				GuardCountRight.gameObject.SetActiveRecursively(false);
			}
		}
		
	}
	/// <summary>
	/// Tweens the HUD to the hidden spot over 1 s with a back ease that first pulls slightly the
	/// other way. Show and hide share guiAll.transform, so each call replaces a move still running.
	/// </summary>
	public void hideBars( GameObject buttons ){
		Animate.Instance.MoveTo( "gui_znika", guiAll.transform, guiAllPosFake, 1f, 0.01f, Ease.EaseInBack );
		buttons.SetActiveRecursively(false);
	}
	public void showBars( GameObject buttons ){
		Animate.Instance.MoveTo( "gui_pokaz", guiAll.transform, guiAllPosStart, 1f, 0.01f, Ease.EaseOutBack );
		buttons.SetActiveRecursively(true);
	}
	
	/// <summary>
	/// Guard countdown trace: ShowGuardTimeLeft(3) grows digit 3 over 0.9 s. When it ends, the
	/// count of 3 is above 0, so after 0.1 s digit 2 grows, and so on down to digit 0. When digit 0
	/// ends, the digit is hidden, guarding is allowed again and StanGuardLeft returns to 5.
	/// </summary>
	private void animFinished( string id ){
		
		if( id == "leftGuardTime" ){
			if( guardTimeCountLeft > 0 ){
				StartCoroutine( pokazCzasGuardLeft() );
			}
			else if( guardTimeCountLeft == 0 ){
				guardTimeLeft_o.gameObject.SetActiveRecursively(false);
				guardTimeLeft_o.transform.localScale = Vector3.zero;
				
				box.moznaGuardPl1 = true;
				StanGuardLeft = 5;
			}
		}
		if( id == "rightGuardTime" ){
			if( guardTimeCountRight > 0 ){
				StartCoroutine( pokazCzasGuardRight() );
			}
			else if( guardTimeCountRight == 0 ){
				guardTimeRight_o.gameObject.SetActiveRecursively(false);
				guardTimeRight_o.transform.localScale = Vector3.zero;
				
				box.moznaGuardPl2 = true;
				StanGuardRight = 5;
			}
		}
		
		if(id=="white_alpha"){
			if(boxMenu.Language()==0){
				StartCoroutine( loading() );
			}
			else if(boxMenu.Language()==1){
				StartCoroutine( loading() );
			}
		}
		// The combo pop-up collapses to zero scale as soon as its grow tween ends.
		if(id=="comboShow"){
			combo_o.transform.localScale = comboScaleZero;
		}
		if(id=="powLeft"){
		
		}
	}
		
	/// <summary>
	/// Each call outside a reset adds one to the counter and 0.055 to the bar's x while x is at
	/// most 0.98. Starting from 0, the 18th call reaches about 0.99 and growth stops. Counters 6 to
	/// 11, 12 to 17 and 18 or more pick super_power1, 2 or 3 and frame 0, 1 or 2 of
	/// box.superComboButton.
	/// </summary>
	public void showSuperMoveBarLeft(){
		if( reset_left == false ){
			if( SuperMoveBarLeft.localScale.x <= 0.98f ){
				posSuperMove1 = SuperMoveBarLeft.localScale;
				posSuperMove1.x += 0.055f;
			}
			licznikSuperMoveLeft +=1;
			// Once the bar is full, posSuperMove1 still holds the last value written, so the scale
			// is rewritten unchanged.
			SuperMoveBarLeft.localScale = posSuperMove1;
			
			if( licznikSuperMoveLeft >= 6 ){
				moznaSuperMove = true;
			}
			
			if( licznikSuperMoveLeft >=6 && licznikSuperMoveLeft < 12 ){
				superMoveName = "super_power1";
				box.superComboButton.gameObject.SetActiveRecursively(true);
				box.superComboButton.SetFrame(0);
			}
			else if( licznikSuperMoveLeft >=12 && licznikSuperMoveLeft < 18 ){
				superMoveName = "super_power2";
				box.superComboButton.gameObject.SetActiveRecursively(true);
				box.superComboButton.SetFrame(1);
			}
			else if( licznikSuperMoveLeft >= 18 ){
				superMoveName = "super_power3";
				box.superComboButton.gameObject.SetActiveRecursively(true);
				box.superComboButton.SetFrame(2);
			}
			
		}
		else if( reset_left == true ){
			// The reset branch zeroes the counter and bar, hides the button and clears reset_left
			// so that the next call grows the bar again.
			licznikSuperMoveLeft = 0;
			box.superComboButton.gameObject.SetActiveRecursively(false);
			posSuperMove1 = SuperMoveBarLeft.localScale;
			posSuperMove1.x=0;
			SuperMoveBarLeft.localScale = posSuperMove1;
			moznaSuperMove = false;
			reset_left=false;
		}
	}
	
	
	/// <summary>
	/// Mirrors showSuperMoveBarLeft for the right bar, using moznaSuperMove2 and superMoveName2,
	/// but leaves box.superComboButton alone.
	/// </summary>
	public void showSuperMoveBarRight(){
		if( reset_right == false ){
			if( SuperMoveBarRight.localScale.x <= 0.98f ){
				posSuperMove2 = SuperMoveBarRight.localScale;
				posSuperMove2.x += 0.055f;
			}
			licznikSuperMoveRight +=1;
			SuperMoveBarRight.localScale = posSuperMove2;
			if( licznikSuperMoveRight >= 6 ){
				moznaSuperMove2 = true;
			}
			
			if( licznikSuperMoveRight >=6 && licznikSuperMoveRight < 12 ){
				superMoveName2 = "super_power1";
			}
			else if( licznikSuperMoveRight >= 12 && licznikSuperMoveRight < 18 ){
				superMoveName2 = "super_power2";
			}
			else if( licznikSuperMoveRight >= 18 ){
				superMoveName2 = "super_power3";
			}
		}
		if( reset_right == true ){
			licznikSuperMoveRight = 0;
			posSuperMove2 = SuperMoveBarRight.localScale;
			posSuperMove2.x=0;
			SuperMoveBarRight.localScale = posSuperMove2;
			moznaSuperMove2 = false;
			reset_right = false;
		}
		
	}

	/// <summary>
	/// Subtracts hit from the bar's x scale only while x is above 0.04. For example, from 0.05 a
	/// hit of 0.1 leaves -0.05, and later hits change nothing.
	/// </summary>
	public void showHp ( string player, float hit ){ 
		if( player == "left" ){
			if( HpBarLeft.localScale.x > 0.04f ){
				posHp=HpBarLeft.localScale;
				posHp.x -= hit;
				HpBarLeft.localScale=posHp;
				if( HpBarLeft.localScale.x < 0.04f ){
				}
			}
		}
		
		if( player == "right" ){
			if( HpBarRight.localScale.x > 0.04f ){
				posHp=HpBarRight.localScale;
				posHp.x -= hit;
				HpBarRight.localScale=posHp;
				if( HpBarRight.localScale.x < 0.04f ){
				}
			}
		}
	}
	
	void Update () {
		MenuGame();
	}
}
