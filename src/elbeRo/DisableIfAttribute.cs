/*
 * Field attribute naming another property and a bool that defaults to true; both are fixed at
 * construction because their setters are private.
 */
using System;
using UnityEngine;

namespace elbeRo {

	/// <summary>
	/// Disable if attribute.
	/// </summary>
	[AttributeUsage(AttributeTargets.Field, Inherited = true,
	                AllowMultiple = false)]
	public class DisableIfAttribute : PropertyAttribute
	{		
		public DisableIfAttribute (string propertyName, bool value = true)
		{
			PropertyName = propertyName;
			Value = value;
		}
		
		public string PropertyName { get; private set; }
		public bool Value { get; private set; }
	}
}
