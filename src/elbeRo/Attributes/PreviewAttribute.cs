using System;
using UnityEngine;

namespace elbeRo.Attributes
{
	/// <summary>
	/// A preview attribute that displays a GUI item that can hold
	/// a specific type of component.
	/// </summary>
	public class PreviewAttribute : PropertyAttribute
	{
		public readonly Type type;

		/// <summary>
		/// Initializes a new instance of the <see cref="elbeRo.Attributes.PreviewAttribute"/> class.
		/// </summary>
		/// <param name='type'>
		/// The required component type.
		/// </param>
		public PreviewAttribute(Type type)
		{
			this.type = type;
		}
	}
}
