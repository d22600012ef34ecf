using UnityEngine;

public class Invisible : MonoBehaviour
{
	//For Only GUI.
	void Start ()
	{
		// Objects without a GUITexture throw here, so the catch hides their renderer instead.
		try
		{
			guiTexture.enabled = false;//in case the GUI is there.
		}
		catch
		{
			renderer.enabled = false;//in case it is a shpere or something.
		}
	}
	
	void Update ()
	{
	}
}
