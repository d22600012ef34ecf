/*
 * Start builds the menu screens as five root objects and fills each with images and buttons from
 * ManagerMenu, sized as percentages of the screen. It then switches off every root except
 * MenuLanguage. The roots are public static fields, so any class can reach them. A random
 * background and a full-screen button are created last, with no parent.
 */
using UnityEngine;


public class Menu : MonoBehaviour
{
	/// <summary>
	/// Each menu element is parented to one of these roots, so switching a root on or off shows or
	/// hides a whole screen.
	/// </summary>
	public static GameObject MenuLanguage, MenuTitleEnglish, MenuTitleSpanish, MenuAbout, MenuCharacter;
	public static string Language = "English"; //English or Spanish.

	// Use this for initialization
	void Start ()
	{	
		MenuLanguage = new GameObject("MenuLanguage");
		MenuTitleEnglish = new GameObject("MenuTitleEnglish");
		MenuTitleSpanish = new GameObject("MenuTitleSpanish");
		MenuAbout = new GameObject("MenuAbout");
		MenuCharacter = new GameObject("MenuCharacter");
		
		//Select Language
		string selecBackgr = "charbackground" + Random.Range(1, 7);
		float w = ManagerMenu.getSizeW(70);
		float h = ManagerMenu.getSizeH(40);
		// Each rect centres its element on a percentage point by subtracting half the width and
		// half the height. GUITexture insets count from the bottom-left corner. On an 800x600
		// screen the logo is 560x240 and sits at (120, 240).
		ManagerMenu.createImage("logoFx3", new Rect(ManagerMenu.getSizeW(50) - (w / 2), ManagerMenu.getSizeH(60) - h / 2, w, h), MenuLanguage);
		w = ManagerMenu.getSizeW(22.5F);
		h = ManagerMenu.getSizeH(10);
		ManagerMenu.createImage("hands", new Rect(ManagerMenu.getSizeW(50) - (w / 2), ManagerMenu.getSizeH(20) - h / 2, w, h), MenuLanguage);
		w = ManagerMenu.getSizeW(22);
		h = ManagerMenu.getSizeH(24);
		// buttonEnglish starts 14% from the left edge and buttonSpanish ends at 86%, so the pair
		// mirrors around the centre.
		ManagerMenu.createButton("buttonEnglish", new Rect(ManagerMenu.getSizeW(14), (ManagerMenu.getSizeH(19) - h / 2), w, h), MenuLanguage);
		ManagerMenu.createButton("buttonSpanish", new Rect(ManagerMenu.getSizeW(86) - w, (ManagerMenu.getSizeH(19) - h / 2), w, h), MenuLanguage);


		//Title English
		w = ManagerMenu.getSizeW(26);
		h = ManagerMenu.getSizeH(11);
		ManagerMenu.createButton("buttonStoryEnglish", new Rect(ManagerMenu.getSizeW(50) - (w / 2), ManagerMenu.getSizeH(70) - h / 2, w, h), MenuTitleEnglish);
		w = ManagerMenu.getSizeW(39);
		ManagerMenu.createButton("buttonQuickPlayEnglish", new Rect(ManagerMenu.getSizeW(50) - (w / 2), ManagerMenu.getSizeH(50) - h / 2, w, h), MenuTitleEnglish);
		w = ManagerMenu.getSizeW(26);
		ManagerMenu.createButton("buttonAboutEnglish", new Rect(ManagerMenu.getSizeW(50) - (w / 2), ManagerMenu.getSizeH(30) - h / 2, w, h), MenuTitleEnglish);
		//Title Spanish
		w = ManagerMenu.getSizeW(26);
		// h is still 11% from the English block, so both languages' buttons have the same height.
		ManagerMenu.createButton("buttonStorySpanish", new Rect(ManagerMenu.getSizeW(50) - (w / 2), ManagerMenu.getSizeH(70) - h / 2, w, h), MenuTitleSpanish);
		w = ManagerMenu.getSizeW(39);
		ManagerMenu.createButton("buttonQuickPlaySpanish", new Rect(ManagerMenu.getSizeW(50) - (w / 2), ManagerMenu.getSizeH(50) - h / 2, w, h), MenuTitleSpanish);
		w = ManagerMenu.getSizeW(26);
		ManagerMenu.createButton("buttonAboutSpanish", new Rect(ManagerMenu.getSizeW(50) - (w / 2), ManagerMenu.getSizeH(30) - h / 2, w, h), MenuTitleSpanish);

		w = ManagerMenu.getSizeW(13);
		h = ManagerMenu.getSizeH(13);
		// Each group gets its own buttonReturn because a GameObject has only one parent.
		ManagerMenu.createButton("buttonReturn", new Rect(ManagerMenu.getSizeW(95) - (w / 2), ManagerMenu.getSizeH(05) - h / 2, w, h), MenuTitleSpanish);
		
		ManagerMenu.createButton("buttonReturn", new Rect(ManagerMenu.getSizeW(95) - (w / 2), ManagerMenu.getSizeH(05) - h / 2, w, h), MenuTitleEnglish);
		
		//character selection
		ManagerMenu.createButton("buttonReturn", new Rect(ManagerMenu.getSizeW(95) - (w / 2), ManagerMenu.getSizeH(05) - h / 2, w, h), MenuCharacter);
		// buttonExit keeps the 13% size of the return buttons but sits against the left edge of
		// the language screen.
		ManagerMenu.createButton("buttonExit", new Rect(0, ManagerMenu.getSizeH(05) - h / 2, w, h), MenuLanguage);
		
		w = ManagerMenu.getSizeW(65);
		h = ManagerMenu.getSizeH(40);
		// All four credit images are centred on the middle of the screen in MenuAbout, so they
		// overlap and differ only in size.
		ManagerMenu.createImage("Credits1", new Rect(ManagerMenu.getSizeW(50) - (w / 2), ManagerMenu.getSizeH(50) - h / 2, w, h), MenuAbout);
		w = ManagerMenu.getSizeW(60);
		h = ManagerMenu.getSizeH(30);
		ManagerMenu.createImage("Credits2", new Rect(ManagerMenu.getSizeW(50) - (w / 2), ManagerMenu.getSizeH(50) - h / 2, w, h), MenuAbout);
		w = ManagerMenu.getSizeW(65);
		h = ManagerMenu.getSizeH(55);
		ManagerMenu.createImage("Credits3", new Rect(ManagerMenu.getSizeW(50) - (w / 2), ManagerMenu.getSizeH(50) - h / 2, w, h), MenuAbout);
		w = ManagerMenu.getSizeW(65);
		h = ManagerMenu.getSizeH(60);
		ManagerMenu.createImage("Credits4", new Rect(ManagerMenu.getSizeW(50) - (w / 2), ManagerMenu.getSizeH(50) - h / 2, w, h), MenuAbout);
		
		//Button Characters
		w = ManagerMenu.getSizeW(17.88F);
		h = ManagerMenu.getSizeH(38.22F);
		// Five buttons per row are centred at 10, 30, 50, 70 and 90% of the width. This top row is
		// centred at 67% height, so its lower edge is at 47.89%.
		ManagerMenu.createButton("buttonUsaB", new Rect(ManagerMenu.getSizeW(10) - (w / 2), ManagerMenu.getSizeH(67) - h / 2, w, h), MenuCharacter);
		ManagerMenu.createButton("buttonUsaW", new Rect(ManagerMenu.getSizeW(30) - (w / 2), ManagerMenu.getSizeH(67) - h / 2, w, h), MenuCharacter);
		ManagerMenu.createButton("buttonMex", new Rect(ManagerMenu.getSizeW(50) - (w / 2), ManagerMenu.getSizeH(67) - h / 2, w, h), MenuCharacter);
		ManagerMenu.createButton("buttonJap", new Rect(ManagerMenu.getSizeW(70) - (w / 2), ManagerMenu.getSizeH(67) - h / 2, w, h), MenuCharacter);
		ManagerMenu.createButton("buttonBraz", new Rect(ManagerMenu.getSizeW(90) - (w / 2), ManagerMenu.getSizeH(67) - h / 2, w, h), MenuCharacter);
		
		// Here y is 48.5% minus the full height, so this row's top edge is at 48.5%, just above
		// the first row's lower edge.
		ManagerMenu.createButton("buttonGer", new Rect(ManagerMenu.getSizeW(10) - (w / 2), ManagerMenu.getSizeH(48.5F) - h, w, h), MenuCharacter);
		ManagerMenu.createButton("buttonIta", new Rect(ManagerMenu.getSizeW(30) - (w / 2), ManagerMenu.getSizeH(48.5F) - h, w, h), MenuCharacter);
		ManagerMenu.createButton("buttonPhil", new Rect(ManagerMenu.getSizeW(50) - (w / 2), ManagerMenu.getSizeH(48.5F) - h, w, h), MenuCharacter);
		ManagerMenu.createButton("buttonEng", new Rect(ManagerMenu.getSizeW(70) - (w / 2), ManagerMenu.getSizeH(48.5F) - h, w, h), MenuCharacter);
		ManagerMenu.createButton("buttonRus", new Rect(ManagerMenu.getSizeW(90) - (w / 2), ManagerMenu.getSizeH(48.5F) - h, w, h), MenuCharacter);


		//T I T L E
		w = ManagerMenu.getSizeW(40);
		h = ManagerMenu.getSizeH(06);
		// Both language titles take the same 40% by 6% rect, centred at 5% height, near the bottom
		// of the screen.
		ManagerMenu.createImage("characterSelectEnglish", new Rect((ManagerMenu.getSizeW(50) - (w / 2)), ManagerMenu.getSizeH(5) - (h / 2), w, h), MenuCharacter);
		ManagerMenu.createImage("characterSelectSpanish", new Rect((ManagerMenu.getSizeW(50) - (w / 2)), ManagerMenu.getSizeH(5) - (h / 2), w, h), MenuCharacter);
		
		// The calls come after every child has been parented, so the deactivation reaches all of
		// them. Only the language screen is left showing.
		MenuTitleEnglish.SetActiveRecursively(false);
		MenuTitleSpanish.SetActiveRecursively(false);
		MenuAbout.SetActiveRecursively(false);
		MenuCharacter.SetActiveRecursively(false);
		MenuLanguage.SetActiveRecursively(true);


		// selecBackgr names one of charbackground1 to charbackground6, because the integer
		// Random.Range leaves out its upper bound of 7. Without a parent, this image is never
		// hidden with the menu groups.
		ManagerMenu.createImage(selecBackgr);

		// This button covers the whole screen and has no parent, so it stays active whatever
		// screen is shown.
		ManagerMenu.createButton ("buttonBackground", new Rect(0, 0, Screen.width, Screen.height));
	}
	
	void Update ()
	{
	}
	
}
