using UnityEngine;

namespace elbeRo.Attributes {
	/// <summary>
	/// A Layer field attribute.
	/// </summary>
	public class LayerFieldAttribute : PropertyAttribute
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="elbeRo.Attributes.LayerFieldAttribute"/> class.
		/// </summary>
		public LayerFieldAttribute ()
		{
		}
	}
}
