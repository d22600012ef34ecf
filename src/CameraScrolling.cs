/*
 * Declares four serializable tween records, each setting its tween type and holding a target and a
 * start value. Declares a camera that eases toward a point offset from the target along z, at a
 * distance swung by device tilt, and that keeps aiming at the target.
 */
using UnityEngine;

 [System.Serializable]
 public class TweenPositionObject : BaseTweenObject
 {
     public Vector3 tweenValue; 
		
		private Vector3 _startValue;
     public TweenPositionObject()
     {
         tweenType = TweenType.TweenPosition;
     }
     public Vector3 startValue
     {
         get{return _startValue;}
         set{_startValue = value;}
     }
 }
 
 [System.Serializable]
 public class TweenRotationObject : BaseTweenObject
 {
     public Vector3 tweenValue;

		
		private Vector3 _startValue;

     public TweenRotationObject()
     {
         tweenType = TweenType.TweenRotation;
     }
     public Vector3 startValue
     {
         get{return _startValue;}
         set{_startValue = value;}
     }
 }
 
 [System.Serializable]
 public class TweenAlphaObject : BaseTweenObject
 {
     public float tweenValue;

 		private float _startValue;
     public TweenAlphaObject()
     {
         tweenType = TweenType.TweenAlpha;
     }
     public float startValue
     {
         get{return _startValue;}
         set{_startValue = value;}
     }
 }
 
 [System.Serializable]
 public class TweenScaleObject : BaseTweenObject
 {
     public Vector3 tweenValue;

		private Vector3 _startValue;
     public TweenScaleObject()
     {
         tweenType = TweenType.TweenScale;
     }
     public Vector3 startValue
     {
         get{return _startValue;}
         set{_startValue = value;}
     }
 }

public class CameraScrolling : MonoBehaviour
 {
     public Transform target;

     public float defaultDistance;

     public Vector3 offset;

     private float currentDistance;

     public float springiness = 3f;

     private float inputSensivity = 4;
	
	float sens = 0;


     /// <summary>
     /// A missing key reads as 0 and becomes 0.5, and subtracting 0.5 then makes the default add
     /// nothing. For example, a stored 0.8 gives a tilt multiplier of 4.3.
     /// </summary>
     void Start()
     {
        sens = PlayerPrefs.GetFloat("sensivity");

        if (sens == 0)
        {
            sens = 0.5f;
        }

        sens -= 0.5f;

     }
     void LateUpdate()
     {
         // Sideways tilt clamped to ±1 moves the distance up to 4 plus the stored sensitivity either
         // way; by default a tilt of 0.5 adds 2.
         currentDistance = defaultDistance + Mathf.Clamp(Input.acceleration.x, -1f, 1f) * (inputSensivity + sens);

         Vector3 goalPosition = GetGoalPosition();


         // Each frame closes deltaTime times springiness of the gap: at 1/60 s with springiness 3,
         // that is 5%. Lerp clamps this at 1, so frames of a third of a second or longer snap the
         // camera to the goal.
         transform.position = Vector3.Lerp(transform.position, goalPosition, Time.deltaTime * springiness);


         transform.LookAt(target);
     }

     private Vector3 GetGoalPosition()
     {
         // With no target the goal is the current position, so the camera holds still.
         if (!target)
         {
             return transform.position;
         }

         return target.position + new Vector3(0f, 0f, currentDistance) + offset;
     }
     
     
 }
