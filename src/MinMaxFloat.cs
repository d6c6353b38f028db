using System;
using UnityEngine;

/// <summary>
/// A float range, drawn with <see cref="MinMaxRangeAttribute"/>.
/// </summary>
[Serializable]
public class MinMaxFloat
{
	public float min;
	public float max;

	public MinMaxFloat()
	{
	}

	public MinMaxFloat(float min, float max)
	{
		this.min = min;
		this.max = max;
	}

	/// <summary>
	/// Returns a random value in [min, max].
	/// </summary>
	public float RandomRange()
	{
		return UnityEngine.Random.Range(this.min, this.max);
	}
}
