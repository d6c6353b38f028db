using UnityEngine;

namespace elbeRo.Attributes {
	/// <summary>
	/// A time span attribute.
	/// </summary>
	public class TimeSpanAttribute : PropertyAttribute
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="elbeRo.Attributes.TimeSpanAttribute"/> class.
		/// </summary>
		public TimeSpanAttribute()
		{
			
		}

	}
}
