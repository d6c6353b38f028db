// Stand-in for the GoKit tweening plug-in: the tween runner. A hidden GameObject, created on first
// use, carries it; its Update advances every tween by the frame time.
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Starts, runs and kills tweens.
/// </summary>
public class Go : MonoBehaviour
{
	private static Go instance;

	private readonly List<AbstractGoTween> tweens = new List<AbstractGoTween>();

	private static Go Instance
	{
		get
		{
			if (instance == null)
			{
				var gameObject = new GameObject("GoKit");
				gameObject.hideFlags = HideFlags.HideAndDontSave;
				instance = gameObject.AddComponent<Go>();
			}
			return instance;
		}
	}

	/// <summary>
	/// Tweens the target's values from their current values to the configured ones.
	/// </summary>
	public static GoTween to(object target, float duration, GoTweenConfig config)
	{
		return add(new GoTween(target, duration, config, false));
	}

	/// <summary>
	/// Sets the target's values to the configured ones and tweens them back to the current ones.
	/// </summary>
	public static GoTween from(object target, float duration, GoTweenConfig config)
	{
		var tween = add(new GoTween(target, duration, config, true));
		tween.start();
		return tween;
	}

	/// <summary>
	/// Destroys every tween of the target; none of them completes.
	/// </summary>
	public static void killAllTweensWithTarget(object target)
	{
		if (instance == null)
		{
			return;
		}
		foreach (var tween in instance.tweens)
		{
			if (ReferenceEquals(((GoTween)tween).Target, target))
			{
				tween.destroy();
			}
		}
	}

	private static GoTween add(GoTween tween)
	{
		Instance.tweens.Add(tween);
		return tween;
	}

	private void Update()
	{
		// A copy, because completion callbacks may start new tweens; those run from the next frame.
		foreach (var tween in tweens.ToArray())
		{
			var deltaTime = tween.updateType == GoUpdateType.TimeScaleIndependentUpdate ? Time.unscaledDeltaTime : Time.deltaTime;
			if (!tween.update(deltaTime))
			{
				tweens.Remove(tween);
			}
		}
	}
}
