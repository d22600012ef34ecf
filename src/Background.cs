using UnityEngine;

public class Background : MonoBehaviour {
	
	float width;

	// Use this for initialization
	void Start () {

        width = ManagerMenu.getSizeW(40);

        // Square button centred horizontally, its top a third of its side above mid-screen.
        ManagerMenu.createButton("buttonPaq", new Rect(UnityEngine.Screen.width / 2f - width / 2f, UnityEngine.Screen.height / 2 - width / 3, width, width));

        ManagerMenu.createImage("buttonBackground", new Rect(0, 0, UnityEngine.Screen.width, UnityEngine.Screen.height));
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
}
