using UnityEngine;

/**
 * The interface of a Drag Observer client object.
 *
 * Any object wishing to be event observed by the Drag Observer must implement this interface.
 */
public interface IDragObserverClient
{		
	/** The delegate to be called on Begin Drag event. */
	void BeginDrag();
	
	/** The delegate to be called on Dragging event. */
	void Dragging( Vector3 delta );
	
	/** The delegate to be called on End Drag event. */
	void EndDrag();
	
	/** The delegate to be called on Cancel Drag event. */
	void CancelDrag();
	
	/** The delegate to be called on Begin Move event. */
	void BeginMove();
	
	/** The delegate to be called on Moving event. */
	void Moving( Vector3 delta );
	
	/** The delegate to be called on End Move event. */
	void EndMove();
	
	/** The delegate to be called on Begin Zoom event. */
	void BeginZoom();
	
	/** The delegate to be called on Zooming event. */
	void Zooming();
	
	/** The delegate to be called on End Zoom event. */
	void EndZoom();
	
	/** The delegate to be called on Touch Down event. */
	void TouchDown();
	
	/** The delegate to be called on Touch Up event. */
	void TouchUp();
	
	/** The delegate to be called on Click event. */
	void Click();
	
	/** The delegate to be called on LongClick event. */
	void LongClick();
	
	/** The delegate to be called on DoubleClick event. */
	void DoubleClick( int tapCount );
	
	/** The delegate to be called on Got Focus event */
	void FocusOn();
	
	/** The delegate to be called on Lost Focus event. */
	void FocusOff();
	
	/** Does the object have focus. */
	bool HasFocus();
	
	/** Does the ray hit the object. */
	bool HitTest( Vector3 position );
	
	/** The depth of the object. */
	float GetDepth();
	
	/** Is this object a draggable object */
	bool IsDraggableObject();
	
	/** Get the game object that is attached to this component. Used for TransformObject. */
	GameObject GetGameObject();
}
