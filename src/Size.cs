using UnityEngine;

/// <summary>
/// Declares sizing fields only; its Start and Update do nothing.
/// </summary>
public class Size : MonoBehaviour {
	private float xpos;
	private float scaledWidth;
	private float scaledHeight;  
	private float imageRatio;
	private float originalWidth;
	private float originalHeight;
	private float screenRatio;

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
