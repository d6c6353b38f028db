using UnityEngine;
using System;

/// <summary>
/// Specifies a max-min range of values.
/// </summary>
[AttributeUsage(AttributeTargets.Field, Inherited = true,
                AllowMultiple = false)]
public class MinMaxRangeAttribute : PropertyAttribute
{
    public readonly float min,max;
    
	/// <summary>
	/// Initializes a new instance of the <see cref="MinMaxRangeAttribute"/> class.
	/// </summary>
	/// <param name='min'>
	/// Minimum value.
	/// </param>
	/// <param name='max'>
	/// Maximum value.
	/// </param>
    public MinMaxRangeAttribute(float min, float max)
    {
        this.min = min;
        this.max = max;
    }
}
