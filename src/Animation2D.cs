using UnityEngine;

/**
 * Handles the single tap event of a touched animation.
 *
 * @param source 	The source 2D animation of the event.
 */
public delegate void Animation2DEventHandler( Animation2D source );

/**
 * Handles the double tap event of a touched animation.
 *
 * @param source 	The source 2D animation of the event.
 * @param tapCount	The count of the tap.
 */
public delegate void Animation2DDoubleClickEventHandler( Animation2D source, int tapCount );

/**
 * Handles the move drag event of a touched animation.
 *
 * @param source 	The source 2D animation of the event.
 * @param delta		The delta of this current move drag event, simular to the Vector3 of touch deltas
 */
public delegate void Animation2DMoveDragEventHandler( Animation2D source, Vector3 delta );
