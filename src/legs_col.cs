/*
 * Clears box.free while a collider named cap overlaps this trigger and sets it again when that
 * collider leaves, logging both.
 */
using UnityEngine;

public class legs_col : MonoBehaviour {
	public boxing box;
	
	void Start () {
	
	}
	
	void OnTriggerEnter( Collider kolizja ) {
		if( kolizja.gameObject.name == "cap" ){
			box.free = false;
			Debug.Log(box.free+" enter");
		}
	}
	
	void OnTriggerExit( Collider kolizja ) {
		if( kolizja.gameObject.name == "cap" ){
			box.free = true;
			Debug.Log("exit");
		}
	}
	
	void Update () {
	
	}
}
