using System.Linq;
using UnityEngine;


namespace elbeRo.Attributes {
	/// <summary>
	/// An attribute to make the Inspector GUI hide from
	/// normal view.
	/// </summary>
	public class HideInNormalInspectorAttribute : PropertyAttribute
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="elbeRo.Attributes.HideInNormalInspectorAttribute"/> class.
		/// </summary>
		public HideInNormalInspectorAttribute()
		{
		}
	}
}
