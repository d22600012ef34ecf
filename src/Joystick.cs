using UnityEngine;

/// <summary>
/// On a GUITexture: position is the finger's offset from the texture's centre, -1 to 1 on each
/// axis, and zero while no finger is on it.
/// </summary>
public class Joystick : MonoBehaviour {
	
	public static Vector2 position = Vector2.zero;
	
	void Update () {
		position = Vector2.zero;
		Rect inset = guiTexture.pixelInset;
		for( int i = 0; i < Input.touchCount; i++ ){
			Touch touch = Input.GetTouch(i);
			if( touch.phase != TouchPhase.Ended && touch.phase != TouchPhase.Canceled && guiTexture.HitTest(touch.position) ){
				position.x = (touch.position.x - inset.center.x) / (inset.width / 2);
				position.y = (touch.position.y - inset.center.y) / (inset.height / 2);
			}
		}
	}
}
