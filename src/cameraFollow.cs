/*
 * Drives a camera that frames two fighters by moving a shared target transform and placing itself
 * behind it at a computed distance, with smoothed yaw and height. Update runs up to three mode
 * blocks in order: winShow eases the target toward a winner and orbits it, obrot circles the ring
 * with per-arena framing, and fight frames the midpoint between the players. Public methods flip
 * these flags through coroutines: waitFirstTalk ends the intro and starts the boxing countdown,
 * and slowMotion briefly lowers Time.timeScale. player1 and player2 must be assigned before the
 * first frame, because obrot starts true.
 */
using UnityEngine;
using System.Collections;

public class cameraFollow : MonoBehaviour {
	
	public boxing box;
	public Transform target;
	public GameObject player1;
	public GameObject player2;
	
	private float distance;
	
	private float wantedRotationAngle;
	private float wantedHeight;
	
	private float currentRotationAngle;
	private float currentHeight;
	
	private Quaternion currentRotation;
	
	private float height = .4f;
	private float heightDamping = 2f;
	private float rotationDamping = 3f;
	
	private float wantedDistance;
	
	public bool obrot=true;
	public bool fight;
	private bool showRing = true;
	
	private float tajm;
	
	private bool czySlow = true;
	
	public bool winShow;
	
	
	private Vector3 vecTarget = new Vector3(0f,0f,0f);
	private Vector3 vecHeight = new Vector3(0f,0f,0f);
	private Vector3 vecObrot = new Vector3(0f,0f,0f);
	
	private Vector3 targetNewPosition = new Vector3(0f,0f,0f);
	
	
	void Start () {
		
		Time.timeScale = 1;
		
		// Replaces any box set in the inspector with the boxing component on the main camera;
		// Update reads randArena and slowMotion reads actualAnim from it.
		box = Camera.main.GetComponent(typeof(boxing)) as boxing;
	}
	
	public void startt(){
		
		Animate.Instance.Finished += anim_finished;
		
		
		// Puts the target at the players' midpoint, so x values of 0 and 2 give 1.
		vecTarget.x = (player1.transform.position.x + player2.transform.position.x)/2;
		vecTarget.y = (player1.transform.position.y + player2.transform.position.y)/2;
		vecTarget.z = (player1.transform.position.z + player2.transform.position.z)/2;
		target.transform.position = vecTarget;
	}
	
	private void anim_finished(string id)
        {
			if(id == "1"){
				
			}
			
        }
	

	private IEnumerator waitFirstTalk(float czas) {
		// Starts the countdown 1.5 s before czas runs out, then waits out those 1.5 s. With
		// startTest's 1.8 s, the first wait is 0.3 s.
		yield return new WaitForSeconds(czas - 1.5f);
    	box.start_odliczanie();
		yield return new WaitForSeconds(1.5f);
		
		// Ends the circling intro and hands Update over to the fight block.
		showRing = false;
		fight = true;
		obrot=false;
		height = .2f;	
	}
	
	private IEnumerator slowMotion() {
		
		// WaitForSeconds counts scaled time, so the slowed wait lasts longer in real time. With
		// tajm 3 it waits 2 s, then 0.25 scaled s, which is about 2.8 real seconds at 0.09.
		yield return new WaitForSeconds(tajm - tajm/3);
		// Only these three animations slow time, but czySlow is still cleared afterwards either
		// way.
		if(box.actualAnim == "super_power3" || box.actualAnim == "super_power2" || box.actualAnim == "super_power1")
		{
			czySlow = true;
			Time.timeScale = 0.09f;
		}
		yield return new WaitForSeconds(tajm/12);
		czySlow = false;
		
		Time.timeScale = 1;
	}

	
	public void startTest(){
		
		
		
		StartCoroutine(waitFirstTalk(1.8f));

	}
	

	public void startFirstTalk(float czas){
		
		
		StartCoroutine(waitFirstTalk(czas));
	

	}
	
	public void slowMotionStart(float tajmm){
		
		tajm = tajmm;
		// Started by name, so slowMotion reads tajm from the field set just above.
		StartCoroutine("slowMotion");
	
	}
	
	public void newRound(){
		
		
		height = .2f;
	}
	
	public void playerWin(string playerName){
		
		
		// Any name other than "left" or "right" changes nothing.
		if(playerName == "left"){
			fight = false;
			targetNewPosition = player1.transform.position;
			winShow = true;
			vecObrot = transform.eulerAngles;
			
		}
		
		if(playerName == "right"){
			fight = false;
		targetNewPosition = player2.transform.position;
			winShow = true;
			vecObrot = transform.eulerAngles;
		}
		
	}
	
	
	// Update is called once per frame
	void Update () {
		
		if (!target)
			return;
		
		if(winShow){
			
		// Lerping by deltaTime covers a fraction of the remaining gap each frame, so the target
		// eases toward the winner.
		vecTarget.x = Mathf.Lerp(target.position.x,targetNewPosition.x, Time.deltaTime);
		vecTarget.y = Mathf.Lerp(target.position.y,targetNewPosition.y, Time.deltaTime);
		vecTarget.z = Mathf.Lerp(target.position.z,targetNewPosition.z, Time.deltaTime);
		target.position = vecTarget;
		
		target.transform.rotation = Quaternion.Euler(vecObrot);
		
		distance = Mathf.Lerp(distance,1.3f, heightDamping * Time.deltaTime);
		height = 0.4f;
		
		// Lowering yaw by 2 degrees per frame orbits the camera around the winner at a speed tied
		// to frame rate.
		vecObrot.y -= 2;
		
		if(vecObrot.y == 0){
		}
		
		
		wantedRotationAngle = target.eulerAngles.y;
		wantedHeight = target.position.y + height;
		
		currentRotationAngle = transform.eulerAngles.y;
		currentHeight = transform.position.y;
			
		}
		
		if(obrot){
			// y is not set here; it keeps whatever vecTarget.y last held.
			vecTarget.x = (player1.transform.position.x + player2.transform.position.x)/2;
			vecTarget.z = (player1.transform.position.z + player2.transform.position.z)/2;
			target.transform.position = vecTarget;
		
			target.transform.rotation = Quaternion.Euler(vecObrot);
		
			if(showRing){
		
				// A randArena outside 0–4 leaves height and distance unchanged and stops the
				// circling.
				if(box.randArena == 0){
				
				
					vecTarget.y = 1.9f;
					height = .5f;
					distance = 4.5f;
					vecObrot.y += 1.8f;
				
				}else if(box.randArena == 1){
				
					vecTarget.y = 1.9f;
					height = .5f;
					distance = 5.5f;
					vecObrot.y += 1.8f;
				
				}else if(box.randArena == 2){
				
					vecTarget.y = 1.9f;
					height = .1f;
					distance = 5f;
					vecObrot.y += 1.8f;
					
				}else if(box.randArena == 3){
				
					vecTarget.y = 1.9f;
					height = .1f;
					distance = 5f;
					vecObrot.y += 1.8f;
					
				}else if(box.randArena == 4){
					
					vecTarget.y = 1.3f;
					height = .1f;
					distance = 3f;
					vecObrot.y += 1.8f;
					
				}
			}
			
			wantedRotationAngle = target.eulerAngles.y;
			wantedHeight = target.position.y + height;
			
			currentRotationAngle = transform.eulerAngles.y;
			currentHeight = transform.position.y;	
			
		}
			
		if(fight){
			
			vecTarget.x = (player1.transform.position.x + player2.transform.position.x)/2;
			vecTarget.y = .78f;
			vecTarget.z = (player1.transform.position.z + player2.transform.position.z)/2;
			target.transform.position = vecTarget;
			
			// The camera pulls back as the players separate: 2 units apart gives 1 + .47 = 1.47.
			distance = Vector3.Distance(player1.transform.position, player2.transform.position)/2 + .47f;
			
			wantedRotationAngle = player1.transform.eulerAngles.y-78;
			wantedHeight = target.position.y + height;
			
			currentRotationAngle = transform.eulerAngles.y;
			currentHeight = transform.position.y;
			
		}
		   
		
		
		
		// The mode blocks above only set wanted values; if no flag is on, the values from the last
		// active mode are reused here.
		currentRotationAngle = Mathf.LerpAngle (currentRotationAngle, wantedRotationAngle, rotationDamping * Time.deltaTime);
		
		currentHeight = Mathf.Lerp (currentHeight, wantedHeight, heightDamping * Time.deltaTime);
		
		currentRotation = Quaternion.Euler (0f, currentRotationAngle, 0f);
		
		// Steps back distance units along the smoothed yaw, then replaces only the height with the
		// smoothed value.
		transform.position = target.position;
		transform.position -= currentRotation * Vector3.forward * distance;
		
		vecHeight = transform.position;
		vecHeight.y = currentHeight;
		transform.position = vecHeight;
		
		transform.LookAt (target);
		
		// czySlow starts true, so the view narrows toward 50 until a slowMotion run clears it.
		if(czySlow){
			Camera.main.fieldOfView = Mathf.Lerp(Camera.main.fieldOfView, 50, 10*Time.deltaTime);
		}
		if(!czySlow){
			Camera.main.fieldOfView = Mathf.Lerp(Camera.main.fieldOfView, 60, 10*Time.deltaTime);
		}
	}
	
}
