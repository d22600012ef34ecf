using UnityEngine;

/**
 * The delegate that is used to wire callback methods.
 *
 * @param id The id that identifies the animation that has finished.
 */
public delegate void AnimateEventHandler( string id );

/**
 * Types of tweens including position, rotation, and alpha.
 */
public enum TweenType
{
	/// <summary>
	/// Which property a tween animates: position, rotation or alpha.
	/// </summary>
	TweenPosition,
	TweenRotation,
	TweenAlpha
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
