using System.Collections.Generic;
using UnityEngine;

namespace elbeRo.Attributes {
	/// <summary>
	/// A popup attribute that can display certain predefined string values.
	/// </summary>
	public class StringPopupAttribute : PropertyAttribute
	{
		public readonly string[] strings;

		/// <summary>
		/// Initializes a new instance of the <see cref="elbeRo.Attributes.StringPopupAttribute"/> class.
		/// </summary>
		/// <param name='strings'>
		/// List of strings.
		/// </param>
		public StringPopupAttribute(params string[] strings)
		{
			this.strings = strings;
		}
	}
}
