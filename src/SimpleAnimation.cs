/*
 * Blinks the GUITexture between faint and full alpha every half second of frame time.
 */
using UnityEngine;
 
public class SimpleAnimation : MonoBehaviour {
 
    private float timer;
    private bool needsChange;
 
    void Start() {
        gameObject.guiTexture.color = new Color(0.5F, 0.5F, 0.5F,  0.344F);
        timer = 0f;
        needsChange = true;
    }
 
    void Update() {
 
        timer += 1 * Time.deltaTime;
 
        if(timer >= 0.5f) {
            if(needsChange) {
                gameObject.guiTexture.color = new Color(0.5F, 0.5F, 0.5F,  1F);
               
            } else {
                gameObject.guiTexture.color = new Color(0.5F, 0.5F, 0.5F,  0.344F);
            }
            needsChange = !needsChange;
            // Setting the timer back to zero drops the part of the frame that went past 0.5
            // seconds.
            timer = 0f;
        }
 
    }
 
}
