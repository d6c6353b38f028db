// Stand-in for the GoKit tweening plug-in: the tweened values (a float property found by name,
// Transform vectors, a Transform shake).
using System.Reflection;
using UnityEngine;

/// <summary>
/// One value a tween drives. A config holds the description; each tween works on its own clone.
/// </summary>
internal abstract class GoTweenProperty
{
	/// <summary>
	/// Reads the target's current value and fixes the start and end values. A "from" tween starts
	/// at the configured value and ends at the current one.
	/// </summary>
	internal abstract void prepare(object target, bool isFrom);

	/// <summary>
	/// Sets the value for the eased time <paramref name="t"/> (0 = start, 1 = end).
	/// </summary>
	internal abstract void apply(object target, float t);

	internal GoTweenProperty clone()
	{
		return (GoTweenProperty)MemberwiseClone();
	}
}

/// <summary>
/// A public float property of the target, looked up by name (e.g. AudioSource.volume, CanvasGroup.alpha).
/// </summary>
internal sealed class GoFloatProperty : GoTweenProperty
{
	private readonly string propertyName;
	private readonly float value;
	private readonly bool isRelative;
	private PropertyInfo property;
	private float start;
	private float end;

	internal GoFloatProperty(string propertyName, float value, bool isRelative)
	{
		this.propertyName = propertyName;
		this.value = value;
		this.isRelative = isRelative;
	}

	internal override void prepare(object target, bool isFrom)
	{
		property = target.GetType().GetProperty(propertyName, BindingFlags.Public | BindingFlags.Instance);
		if (property == null)
		{
			throw new System.MissingMemberException(target.GetType().Name, propertyName);
		}
		var current = (float)property.GetValue(target);
		var other = isRelative ? current + value : value;
		start = isFrom ? other : current;
		end = isFrom ? current : other;
	}

	internal override void apply(object target, float t)
	{
		property.SetValue(target, start + (end - start) * t);
	}
}

/// <summary>
/// A Vector3 of a Transform (local scale, local euler angles).
/// </summary>
internal sealed class GoVector3Property : GoTweenProperty
{
	private readonly System.Func<Transform, Vector3> getter;
	private readonly System.Action<Transform, Vector3> setter;
	private readonly Vector3 value;
	private readonly bool isRelative;
	private Vector3 start;
	private Vector3 end;

	internal GoVector3Property(System.Func<Transform, Vector3> getter, System.Action<Transform, Vector3> setter, Vector3 value, bool isRelative)
	{
		this.getter = getter;
		this.setter = setter;
		this.value = value;
		this.isRelative = isRelative;
	}

	internal override void prepare(object target, bool isFrom)
	{
		var current = getter((Transform)target);
		var other = isRelative ? current + value : value;
		start = isFrom ? other : current;
		end = isFrom ? current : other;
	}

	internal override void apply(object target, float t)
	{
		setter((Transform)target, Vector3.Lerp(start, end, t));
	}
}

/// <summary>
/// Shakes position, scale and/or euler angles of a Transform by random offsets within the
/// magnitude, fading out over the tween; the end restores the original values.
/// </summary>
internal sealed class GoShakeProperty : GoTweenProperty
{
	private readonly Vector3 magnitude;
	private readonly GoShakeType shakeType;
	private readonly int frameMod;
	private readonly bool useLocalProperties;
	private Vector3 position;
	private Vector3 scale;
	private Vector3 eulers;
	private int frame;

	internal GoShakeProperty(Vector3 magnitude, GoShakeType shakeType, int frameMod, bool useLocalProperties)
	{
		this.magnitude = magnitude;
		this.shakeType = shakeType;
		this.frameMod = frameMod < 1 ? 1 : frameMod;
		this.useLocalProperties = useLocalProperties;
	}

	internal override void prepare(object target, bool isFrom)
	{
		var transform = (Transform)target;
		position = useLocalProperties ? transform.localPosition : transform.position;
		scale = transform.localScale;
		eulers = useLocalProperties ? transform.localEulerAngles : transform.eulerAngles;
	}

	internal override void apply(object target, float t)
	{
		// Only every frameMod-th frame moves; the last one always restores.
		if (frame++ % frameMod != 0 && t < 1f)
		{
			return;
		}

		var transform = (Transform)target;
		var strength = 1f - t;
		if ((shakeType & GoShakeType.Position) != 0)
		{
			var shaken = position + randomOffset() * strength;
			if (useLocalProperties)
			{
				transform.localPosition = shaken;
			}
			else
			{
				transform.position = shaken;
			}
		}
		if ((shakeType & GoShakeType.Scale) != 0)
		{
			transform.localScale = scale + randomOffset() * strength;
		}
		if ((shakeType & GoShakeType.Eulers) != 0)
		{
			var shaken = eulers + randomOffset() * strength;
			if (useLocalProperties)
			{
				transform.localEulerAngles = shaken;
			}
			else
			{
				transform.eulerAngles = shaken;
			}
		}
	}

	private Vector3 randomOffset()
	{
		return new Vector3(UnityEngine.Random.Range(-magnitude.x, magnitude.x),
			UnityEngine.Random.Range(-magnitude.y, magnitude.y),
			UnityEngine.Random.Range(-magnitude.z, magnitude.z));
	}
}
