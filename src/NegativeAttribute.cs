using System;
using UnityEngine;

/// <summary>
/// A negative attribute.
/// </summary>
[AttributeUsage(AttributeTargets.Field, Inherited = true,
                AllowMultiple = false)]
public class NegativeAttribute : PropertyAttribute
{
	/// <summary>
	/// Initializes a new instance of the <see cref="NegativeAttribute"/> class.
	/// </summary>
    public NegativeAttribute()
    {
    }
}
