// Stand-in for the GoKit tweening plug-in: a running tween, advanced by Go every frame.
using System;
using System.Collections.Generic;

/// <summary>
/// A running tween: delay, iterations, loop type, easing and completion.
/// </summary>
public abstract class AbstractGoTween
{
	private readonly float duration;
	private readonly GoTweenConfig config;
	private float delayLeft;
	private float elapsed;
	private bool started;

	protected AbstractGoTween(float duration, GoTweenConfig config)
	{
		this.duration = duration;
		this.config = config;
		delayLeft = config.delay;
		isValid = true;
	}

	/// <summary>
	/// False once the tween completed, was destroyed or lost its target.
	/// </summary>
	public bool isValid { get; private set; }

	internal GoUpdateType updateType
	{
		get { return config.updateType; }
	}

	/// <summary>
	/// Stops the tween where it is, without calling onComplete.
	/// </summary>
	public void destroy()
	{
		isValid = false;
	}

	protected abstract bool isTargetAlive { get; }

	/// <summary>
	/// Fixes the start and end values, once.
	/// </summary>
	protected void begin()
	{
		if (!started)
		{
			started = true;
			prepare();
		}
	}

	protected abstract void prepare();

	protected abstract void apply(float t);

	/// <summary>
	/// Advances the tween by <paramref name="deltaTime"/> seconds. Returns false once it is no
	/// longer valid.
	/// </summary>
	internal bool update(float deltaTime)
	{
		if (!isValid || !isTargetAlive)
		{
			isValid = false;
			return false;
		}

		if (delayLeft > 0f)
		{
			delayLeft -= deltaTime;
			if (delayLeft > 0f)
			{
				return true;
			}
			deltaTime = -delayLeft;
		}

		begin();
		elapsed += deltaTime;
		var total = duration * config.iterations;
		var done = config.iterations >= 0 && elapsed >= total;
		var time = done ? total : elapsed;
		var iteration = duration > 0f ? (int)(time / duration) : 0;
		var t = duration > 0f ? (time - iteration * duration) / duration : 1f;
		if (done && iteration > 0)
		{
			// The end of the last iteration, not the start of the one after it.
			iteration--;
			t = 1f;
		}
		if (config.loopType == GoLoopType.PingPong && iteration % 2 == 1)
		{
			t = 1f - t;
		}
		apply(ease(config.easeType, t));

		if (done)
		{
			isValid = false;
			if (config.onCompleteHandler != null)
			{
				config.onCompleteHandler(this);
			}
		}
		return isValid;
	}

	private static float ease(GoEaseType easeType, float t)
	{
		switch (easeType)
		{
			case GoEaseType.QuadIn:
				return t * t;
			case GoEaseType.QuadInOut:
				return t < 0.5f ? 2f * t * t : 1f - 2f * (1f - t) * (1f - t);
			default:
				return t;
		}
	}
}

/// <summary>
/// A tween of one target's values, as configured.
/// </summary>
public class GoTween : AbstractGoTween
{
	private readonly object target;
	private readonly bool isFrom;
	private readonly List<GoTweenProperty> properties = new List<GoTweenProperty>();

	internal GoTween(object target, float duration, GoTweenConfig config, bool isFrom) : base(duration, config)
	{
		if (target == null)
		{
			throw new ArgumentNullException("target");
		}
		this.target = target;
		this.isFrom = isFrom;
		foreach (var property in config.properties)
		{
			properties.Add(property.clone());
		}
	}

	internal object Target
	{
		get { return target; }
	}

	/// <summary>
	/// A destroyed Unity object ends the tween.
	/// </summary>
	protected override bool isTargetAlive
	{
		get { return !(target is UnityEngine.Object unityObject) || unityObject; }
	}

	protected override void prepare()
	{
		foreach (var property in properties)
		{
			property.prepare(target, isFrom);
		}
	}

	protected override void apply(float t)
	{
		foreach (var property in properties)
		{
			property.apply(target, t);
		}
	}

	/// <summary>
	/// A "from" tween jumps to its start values at once instead of after its delay.
	/// </summary>
	internal void start()
	{
		if (isFrom)
		{
			begin();
			apply(0f);
		}
	}
}
