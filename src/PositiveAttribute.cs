using System;
using UnityEngine;

/// <summary>
/// A positive attribute.
/// </summary>
[AttributeUsage(AttributeTargets.Field, Inherited = true,
                AllowMultiple = false)]
public class PositiveAttribute : PropertyAttribute
{
	/// <summary>
	/// Initializes a new instance of the <see cref="PositiveAttribute"/> class.
	/// </summary>
    public PositiveAttribute()
    {
    }
}
