/*
 * Field attribute pairing a property name with a bool that defaults to true; private setters keep
 * both fixed after construction.
 */
using System;
using UnityEngine;

namespace elbeRo {

	/// <summary>
	/// Hide if attribute.
	/// </summary>
	[AttributeUsage(AttributeTargets.Field, Inherited = true,
	                AllowMultiple = false)]
	public class HideIfAttribute : PropertyAttribute
	{		
		public HideIfAttribute (string propertyName, bool value = true)
		{
			PropertyName = propertyName;
			Value = value;
		}
		
		public string PropertyName { get; private set; }
		public bool Value { get; private set; }
	}
}
