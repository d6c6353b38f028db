using UnityEngine;

namespace elbeRo.Attributes {
	
	/// <summary>
	/// Provides a 'Tag' drop-down list.
	/// </summary>
	public class TagAttribute : PropertyAttribute
	{
		/// <summary>
		/// Marker for a tag drop-down drawer.
		/// </summary>
		public TagAttribute()
		{
			
		}
	}
}
