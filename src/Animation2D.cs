using UnityEngine;
using System.Collections;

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

/**
 * A sprite whose frames are textures kept in the AnimationContainer under its name and scene.
 * Touches reach it through the DragObserver.
 */
[AddComponentMenu("Animation2D/Animation2D")]
public class Animation2D : MonoBehaviour, IDragObserverClient
{
	[System.Serializable]
	public class AnimationEvent
	{
		public string Name;
		public Frame[] Frames;
	}

	[System.Serializable]
	public class Frame
	{
		public string Name;
	}

	public string AnimationName;
	public string SceneDirectory;

	/** Raised with this sprite when a touch goes down on it. */
	public event Animation2DEventHandler TouchDown;

	private Texture[] textures = new Texture[0];
	private AnimationEvent[] events = new AnimationEvent[0];
	private bool focus;

	void Awake()
	{
		AnimationContainer.Instance.FindAnimation( AnimationName, SceneDirectory, ref events, ref textures );
		if( textures.Length > 0 )
			SetFrame( 0 );
	}

	void Start()
	{
		DragObserver.Instance.AddClient( this );
	}

	public void SetFrame( int frame )
	{
		renderer.material.mainTexture = textures[frame];
	}

	/** Plays every frame once, in order, one a frame. */
	public void Play()
	{
		StartCoroutine( PlayFrames() );
	}

	private IEnumerator PlayFrames()
	{
		for( int i = 0; i < textures.Length; i++ )
		{
			SetFrame( i );
			yield return null;
		}
	}

	void IDragObserverClient.TouchDown()
	{
		if( TouchDown != null )
			TouchDown( this );
	}

	/** The position hits the sprite's quad: its position and scale, in x and y. */
	public bool HitTest( Vector3 position )
	{
		Vector3 centre = transform.position;
		Vector3 size = transform.lossyScale;
		return Mathf.Abs( position.x - centre.x ) <= size.x / 2 && Mathf.Abs( position.y - centre.y ) <= size.y / 2;
	}

	public float GetDepth()
	{
		return transform.position.z;
	}

	public GameObject GetGameObject()
	{
		return gameObject;
	}

	public bool IsDraggableObject()
	{
		return false;
	}

	public void FocusOn()
	{
		focus = true;
	}

	public void FocusOff()
	{
		focus = false;
	}

	public bool HasFocus()
	{
		return focus;
	}

	public void BeginDrag() {}
	public void Dragging( Vector3 delta ) {}
	public void EndDrag() {}
	public void CancelDrag() {}
	public void BeginMove() {}
	public void Moving( Vector3 delta ) {}
	public void EndMove() {}
	public void BeginZoom() {}
	public void Zooming() {}
	public void EndZoom() {}
	public void TouchUp() {}
	public void Click() {}
	public void LongClick() {}
	public void DoubleClick( int tapCount ) {}
}
