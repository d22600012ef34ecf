using UnityEngine;
using System.Collections.Generic;

/**
 * The delegate that is used to wire callback methods.
 *
 * @param id The id that identifies the animation that has finished.
 */
public delegate void AnimateEventHandler( string id );

/**
 * Types of tweens including position, rotation, alpha and scale.
 */
public enum TweenType
{
	/// <summary>
	/// Which property a tween animates: position, rotation, alpha or scale.
	/// </summary>
	TweenPosition,
	TweenRotation,
	TweenAlpha,
	TweenScale
};

/**
 * Different types of easing functions we can use to create our animations.
 */
public enum Ease
{
	/// <summary>
	/// Easing curves: In starts slow, Out ends slow, InOut does both, and OutIn is fast at both
	/// ends and slow in the middle.
	/// </summary>
	Linear,
	EaseInQuad,
	EaseOutQuad,
	EaseInOutQuad,
	EaseOutInQuad,
	EaseInCubic,
	EaseOutCubic,
	EaseInOutCubic,
	EaseOutInCubic,
	EaseInQuart,
	EaseOutQuart,
	EaseInOutQuart,
	EaseOutInQuart,
	EaseInQuint,
	EaseOutQuint,
	EaseInOutQuint,
	EaseOutInQuint,
	EaseInSine,
	EaseOutSine,
	EaseInOutSine,
	EaseOutInSine,
	EaseInExpo,
	EaseOutExpo,
	EaseInOutExpo,
	EaseOutInExpo,
	EaseInCirc,
	EaseOutCirc,
	EaseInOutCirc,
	EaseOutInCirc,
	EaseInElastic,
	EaseOutElastic,
	EaseInOutElastic,
	EaseOutInElastic,
	/// <summary>
	/// Back curves overshoot the target before settling.
	/// </summary>
	EaseInBack,
	EaseOutBack,
	EaseInOutBack,
	EaseOutInBack,
	EaseInBounce,
	EaseOutBounce,
	EaseInOutBounce,
	EaseOutInBounce
};

/**
 * What a running tween needs: its id, its target, its timing and its curve.
 */
[System.Serializable]
public class BaseTweenObject
{
	public TweenType tweenType;
	public string id;
	public Transform transform;
	public Material material;
	public float duration;
	public float delay;
	public Ease ease;
	public float elapsed;
	public bool started;
}

/**
 * Tweens positions, scales and alphas, and raises Finished with a tween's id when it ends. A new
 * tween of the same kind on the same target replaces the running one.
 */
public class Animate : MonoBehaviour
{
	private static Animate instance = null;
	private List<BaseTweenObject> tweens = new List<BaseTweenObject>();

	public event AnimateEventHandler Finished;

	public static Animate Instance
	{
		get
		{
			if( instance == null )
			{
				instance = FindObjectOfType( typeof( Animate ) ) as Animate;
				if( instance == null )
				{
					Debug.LogError( "[Animate] Could not locate an Animate object. You have to have exactly one Animate in the scene." );
				}
			}
			return instance;
		}
	}

	/** Moves linearly; the progress grows by speed each second, so it lasts 1/speed seconds. */
	public void MoveTo( string id, Transform target, Vector3 position, float speed )
	{
		MoveTo( id, target, position, 1f / speed, 0f, Ease.Linear );
	}

	public void MoveTo( string id, Transform target, Vector3 position, float duration, float delay, Ease ease )
	{
		TweenPositionObject tween = new TweenPositionObject();
		tween.tweenValue = position;
		Add( tween, id, target, null, duration, delay, ease );
	}

	public void ScaleTo( string id, Transform target, Vector3 scale, float duration, float delay, Ease ease )
	{
		TweenScaleObject tween = new TweenScaleObject();
		tween.tweenValue = scale;
		Add( tween, id, target, null, duration, delay, ease );
	}

	public void AlphaTo( string id, Material target, float alpha, float duration, float delay, Ease ease )
	{
		TweenAlphaObject tween = new TweenAlphaObject();
		tween.tweenValue = alpha;
		Add( tween, id, null, target, duration, delay, ease );
	}

	private void Add( BaseTweenObject tween, string id, Transform target, Material material, float duration, float delay, Ease ease )
	{
		tween.id = id;
		tween.transform = target;
		tween.material = material;
		tween.duration = duration;
		tween.delay = delay;
		tween.ease = ease;
		tweens.RemoveAll( t => t.tweenType == tween.tweenType && t.transform == target && t.material == material );
		tweens.Add( tween );
	}

	void Update()
	{
		foreach( BaseTweenObject tween in tweens.ToArray() )
		{
			if( !tweens.Contains( tween ) )
				continue;

			tween.elapsed += Time.deltaTime;
			if( tween.elapsed < tween.delay )
				continue;

			float t = tween.duration > 0 ? Mathf.Clamp01( ( tween.elapsed - tween.delay ) / tween.duration ) : 1f;
			Apply( tween, t >= 1f ? 1f : Evaluate( tween.ease, t ) );
			tween.started = true;

			if( t >= 1f )
			{
				tweens.Remove( tween );
				if( Finished != null )
					Finished( tween.id );
			}
		}
	}

	/** Sets the tween's value at eased progress e, taking the start value on its first step. */
	private void Apply( BaseTweenObject tween, float e )
	{
		switch( tween.tweenType )
		{
		case TweenType.TweenPosition:
			TweenPositionObject move = (TweenPositionObject)tween;
			if( !tween.started )
				move.startValue = tween.transform.position;
			tween.transform.position = move.startValue + ( move.tweenValue - move.startValue ) * e;
			break;
		case TweenType.TweenScale:
			TweenScaleObject scale = (TweenScaleObject)tween;
			if( !tween.started )
				scale.startValue = tween.transform.localScale;
			tween.transform.localScale = scale.startValue + ( scale.tweenValue - scale.startValue ) * e;
			break;
		case TweenType.TweenAlpha:
			TweenAlphaObject alpha = (TweenAlphaObject)tween;
			if( !tween.started )
				alpha.startValue = tween.material.color.a;
			Color color = tween.material.color;
			color.a = alpha.startValue + ( alpha.tweenValue - alpha.startValue ) * e;
			tween.material.color = color;
			break;
		}
	}

	/** The eased progress, 0 to 1, at time t, 0 to 1. */
	public static float Evaluate( Ease ease, float t )
	{
		if( ease == Ease.Linear )
			return t;

		int curve = ( (int)ease - 1 ) / 4;
		switch( ( (int)ease - 1 ) % 4 )
		{
		case 0:
			return In( curve, t );
		case 1:
			return 1 - In( curve, 1 - t );
		case 2:
			return t < 0.5f ? In( curve, 2 * t ) / 2 : 1 - In( curve, 2 - 2 * t ) / 2;
		default:
			return t < 0.5f ? ( 1 - In( curve, 1 - 2 * t ) ) / 2 : ( 1 + In( curve, 2 * t - 1 ) ) / 2;
		}
	}

	/** The In form of each curve, in the order of Ease. */
	private static float In( int curve, float t )
	{
		switch( curve )
		{
		case 0:
			return t * t;
		case 1:
			return t * t * t;
		case 2:
			return t * t * t * t;
		case 3:
			return t * t * t * t * t;
		case 4:
			return 1 - Mathf.Cos( t * Mathf.PI / 2 );
		case 5:
			return t == 0 ? 0 : Mathf.Pow( 2, 10 * ( t - 1 ) );
		case 6:
			return 1 - Mathf.Sqrt( 1 - t * t );
		case 7:
			return t == 0 || t == 1 ? t : -Mathf.Pow( 2, 10 * ( t - 1 ) ) * Mathf.Sin( ( t - 1.075f ) * 2 * Mathf.PI / 0.3f );
		case 8:
			return t * t * ( 2.70158f * t - 1.70158f );
		default:
			return 1 - BounceOut( 1 - t );
		}
	}

	private static float BounceOut( float t )
	{
		if( t < 1 / 2.75f )
			return 7.5625f * t * t;
		if( t < 2 / 2.75f )
		{
			t -= 1.5f / 2.75f;
			return 7.5625f * t * t + 0.75f;
		}
		if( t < 2.5f / 2.75f )
		{
			t -= 2.25f / 2.75f;
			return 7.5625f * t * t + 0.9375f;
		}
		t -= 2.625f / 2.75f;
		return 7.5625f * t * t + 0.984375f;
	}
}
