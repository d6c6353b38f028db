using System;
using UnityEngine;

namespace elbeRo.Attributes {
	/// <summary>
	/// A window field attribute.
	/// </summary>
	public class WindowFieldAttribute : PropertyAttribute
	{
		/// <summary>
		/// The default restriction is IWindow when no type is given.
		/// </summary>
		public readonly Type type = typeof(elbeRo.UI.Menu.IWindow);

		/// <summary>
		/// Initializes a new instance of the <see cref="elbeRo.Attributes.WindowFieldAttribute"/> class.
		/// </summary>
		/// <param name='type'>
		/// Type restriction.
		/// </param>
		public WindowFieldAttribute(Type type)
		{
			this.type = type;
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="elbeRo.Attributes.WindowFieldAttribute"/> class.
		/// </summary>
		public WindowFieldAttribute()
		{

		}
	}
}
