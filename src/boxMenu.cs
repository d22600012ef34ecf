/*
 * Keeps the menu's choices in PlayerPrefs, each key with a setter and a getter of the same name,
 * reads the sound and match settings and the menu's language, and loads box_test a tenth of a
 * second after startLoading is first called.
 */
using UnityEngine;
using System.Collections;

public class boxMenu : MonoBehaviour {
	
	public static bool czyComicStory;
	private bool loadingBool;
	
	public void startLoading(){
		// Later calls do nothing, so each boxMenu requests box_test once.
		if(loadingBool==false){
			loadingBool=true;
			StartCoroutine("loading");
		}
	}
	
	private IEnumerator loading(){
		yield return new WaitForSeconds(0.1f);
		Application.LoadLevel("box_test");
	}
	
	/// <summary>
	/// Getters of keys never set return 0, or an empty string for PlayerName.
	/// </summary>
	static public void playerNum(int numer){
		PlayerPrefs.SetInt("playerNum", numer);
	}
	static public int playerNum(){
		return PlayerPrefs.GetInt("playerNum");
	}
	
	static public void OpponentNum(int numer){
		PlayerPrefs.SetInt("OpponentNum", numer);
	}
	static public int OpponentNum(){
		return PlayerPrefs.GetInt("OpponentNum");
	}
	
	static public void Num(int numer){
		PlayerPrefs.SetInt("Num", numer);
	}
	static public int Num(){
		return PlayerPrefs.GetInt("Num");
	}
	
	static public void czyVs(int numer){
		PlayerPrefs.SetInt("czyVs", numer);
	}
	static public int czyVs(){
		return PlayerPrefs.GetInt("czyVs");
	}
	
	static public void StateGame(int numer){
		PlayerPrefs.SetInt("StateGame", numer);
	}
	static public int StateGame(){
		return PlayerPrefs.GetInt("StateGame");
	}
	
	static public void PlayerName(string name){
		PlayerPrefs.SetString("PlayerName", name);
	}
	static public string PlayerName(){
		return PlayerPrefs.GetString("PlayerName");
	}
	
	/// <summary>
	/// 1 mutes that channel; unset (0) leaves the sound on.
	/// </summary>
	static public int SoundsPrefs(string numer){
		return PlayerPrefs.GetInt("Sounds"+numer);
	}
	
	/// <summary>
	/// 2 is a networked match; unset (0) is a local one.
	/// </summary>
	static public int multi(){
		return PlayerPrefs.GetInt("multi");
	}
	
	/// <summary>
	/// 0 for English, 1 for Spanish, as chosen in the menu.
	/// </summary>
	static public int Language(){
		if(Menu.Language=="Spanish"){
			return 1;
		}
		return 0;
	}
}
