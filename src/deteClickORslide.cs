/*
 * Detects a one-finger horizontal slide and reports it through static fields: slideDir holds the
 * direction, and actionSlide is set once and stays set until other code clears it. Until then no
 * new start point is taken, and slideEnable blocks further detection until the finger lifts.
 */
using UnityEngine;

public class deteClickORslide : MonoBehaviour {
	
	GUIText texto;
	
	public static float slideDir;
	public static float startReferenceX; //punkt od którego rozpoczoł się slide
	public static bool actionSlide;
	bool slideEnable = false;
	
	void Start () {
		texto=GameObject.Find("texto").guiText;
		texto.text="iniciado";
		slideDir=0;
		actionSlide = false;
		slideEnable = false;
	}
	
	void Update () {
		if( Input.touchCount == 1 ){ 
			if(actionSlide==false){
				if( Input.touches[0].phase == TouchPhase.Began ){
					startReferenceX=Input.touches[0].position.x;
				}
				if( Input.touches[0].phase == TouchPhase.Moved && slideEnable == false ){
					if( Mathf.Abs(startReferenceX - Input.touches[0].position.x) > 0.02083f * Screen.width ){
						// This is the sign of start minus current x, so it is 1 when the finger
						// moved left and -1 when it moved right.
						slideDir=Mathf.Sign(startReferenceX - Input.touches[0].position.x);
						texto.text="moved dir: "+slideDir;
						actionSlide = true;
						slideEnable = true;
					}
				}
			}
			if( Input.touches[0].phase == TouchPhase.Ended && slideEnable == true ){
				texto.text="moves end";
				slideEnable = false;
			}
		}
		else if( Input.touchCount == 0 ){
			// Also frees the lock after a cancelled touch or a lift beside another finger.
			slideEnable = false;
		}
	}
}
