using UnityEngine;

/**
 * The interface of a Drag Observer hit test object.
 *
 * Any object wishing to do perform a Drag Observer hit test must implement this interface.
 */
public interface IDragObserverHitTest
{
	/** The target object to apply the event to. */
	IDragObserverClient HitTest( Vector3 position );
}
