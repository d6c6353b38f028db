using System;
using UnityEngine;

namespace elbeRo {
	/// <summary>
	/// A localized string attribute.
	/// </summary>
	[AttributeUsage(AttributeTargets.Field, Inherited = true,
	                AllowMultiple = false)]
	public class LocalizedStringAttribute : PropertyAttribute
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="elbeRo.LocalizedStringAttribute"/> class.
		/// </summary>
		public LocalizedStringAttribute()
		{
		}
	}
}
