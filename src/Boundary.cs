/*
 * Holds a 2D range as min and max corners, both zero by default.
 */
using UnityEngine;


public class Boundary
{
	public Vector2 min = Vector2.zero;
	public Vector2 max = Vector2.zero;
}
