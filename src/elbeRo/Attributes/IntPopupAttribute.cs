using System.Collections.Generic;
using UnityEngine;

namespace elbeRo.Attributes {
	/// <summary>
	/// A popup attribute that can display certain predefined int values.
	/// </summary>
	public class IntPopupAttribute : PropertyAttribute
	{
		public readonly int[] values;

		/// <summary>
		/// Initializes a new instance of the <see cref="elbeRo.Attributes.IntPopupAttribute"/> class.
		/// </summary>
		/// <param name='values'>
		/// List of integer values.
		/// </param>
		public IntPopupAttribute(params int[] values)
		{
			this.values = values;
		}
	}
}
