using System;
using UnityEngine;

namespace elbeRo {

	/// <summary>
	/// A clamp attribute.
	/// </summary>
	[AttributeUsage(AttributeTargets.Field, Inherited = true,
	                AllowMultiple = false)]
	public class ClampAttribute : PropertyAttribute
	{
	    /// <summary>
	    /// Stored as double so one attribute can bound both integer and floating point fields.
	    /// </summary>
	    public readonly double min,max;

		/// <summary>
		/// Initializes a new instance of the <see cref="elbeRo.ClampAttribute"/> class.
		/// </summary>
		/// <param name="min">Minimum value.</param>
	    /// <param name="max">Maximum value.</param>	
	    public ClampAttribute(double min, double max)
	    {
	        this.min = min;
	        this.max = max;
	    }
	}
}
