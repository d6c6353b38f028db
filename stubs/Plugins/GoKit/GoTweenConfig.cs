// Stand-in for the GoKit tweening plug-in: the fluent tween configuration.
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Describes a tween: the values it drives and its timing. Every method returns the config itself,
/// so calls chain. A config may be used for several tweens.
/// </summary>
public class GoTweenConfig
{
	internal readonly List<GoTweenProperty> properties = new List<GoTweenProperty>();
	internal float delay;
	internal int iterations = 1;
	internal GoLoopType loopType;
	internal GoEaseType easeType;
	internal GoUpdateType updateType;
	internal Action<AbstractGoTween> onCompleteHandler;

	/// <summary>
	/// Tweens the target's public float property <paramref name="propertyName"/> to
	/// <paramref name="endValue"/> (or by it, when relative).
	/// </summary>
	public GoTweenConfig floatProp(string propertyName, float endValue, bool isRelative = false)
	{
		properties.Add(new GoFloatProperty(propertyName, endValue, isRelative));
		return this;
	}

	/// <summary>
	/// Tweens the local scale of a Transform target.
	/// </summary>
	public GoTweenConfig scale(Vector3 endValue, bool isRelative = false)
	{
		properties.Add(new GoVector3Property(t => t.localScale, (t, v) => t.localScale = v, endValue, isRelative));
		return this;
	}

	/// <summary>
	/// Tweens the local euler angles of a Transform target.
	/// </summary>
	public GoTweenConfig localRotation(Vector3 endValue, bool isRelative = false)
	{
		properties.Add(new GoVector3Property(t => t.localEulerAngles, (t, v) => t.localEulerAngles = v, endValue, isRelative));
		return this;
	}

	/// <summary>
	/// Shakes a Transform target by up to <paramref name="shakeMagnitude"/>, every
	/// <paramref name="frameMod"/>-th frame, fading out over the tween.
	/// </summary>
	public GoTweenConfig shake(Vector3 shakeMagnitude, GoShakeType shakeType = GoShakeType.Position, int frameMod = 1, bool useLocalProperties = false)
	{
		properties.Add(new GoShakeProperty(shakeMagnitude, shakeType, frameMod, useLocalProperties));
		return this;
	}

	/// <summary>
	/// Waits this many seconds before the tween starts.
	/// </summary>
	public GoTweenConfig setDelay(float seconds)
	{
		delay = seconds;
		return this;
	}

	/// <summary>
	/// Runs the tween <paramref name="iterations"/> times (-1 = forever).
	/// </summary>
	public GoTweenConfig setIterations(int iterations, GoLoopType loopType)
	{
		this.iterations = iterations;
		this.loopType = loopType;
		return this;
	}

	public GoTweenConfig setEaseType(GoEaseType easeType)
	{
		this.easeType = easeType;
		return this;
	}

	public GoTweenConfig setUpdateType(GoUpdateType setUpdateType)
	{
		updateType = setUpdateType;
		return this;
	}

	/// <summary>
	/// Called once when the last iteration ends (not when the tween is destroyed).
	/// </summary>
	public GoTweenConfig onComplete(Action<AbstractGoTween> onComplete)
	{
		onCompleteHandler = onComplete;
		return this;
	}
}
