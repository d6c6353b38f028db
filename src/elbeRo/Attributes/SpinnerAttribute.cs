using System;
using UnityEngine;

namespace elbeRo.Attributes {

	/// <summary>
	/// Attribute for numerical value with a spinner.
	/// </summary>
	[AttributeUsage(AttributeTargets.Field, Inherited = true,
	                AllowMultiple = false)]
	public class SpinnerAttribute : PropertyAttribute
	{
		/// <summary>
		/// The initializer is always overwritten by the constructor.
		/// </summary>
		public readonly float steps = 1;

	    public SpinnerAttribute(float steps)
	    {
	        this.steps = steps;
	    }
	}
}
