using UnityEngine;

namespace elbeRo.Attributes
{
	/// <summary>
	/// A range label attribute.
	/// </summary>
	public class RangeLabelAttribute : PropertyAttribute
	{
		public readonly float min;
		public readonly float max;
		public readonly string minName;
		public readonly string maxName;

		/// <summary>
		/// Initializes a new instance of the <see cref="elbeRo.Attributes.RangeLabelAttribute"/> class.
		/// </summary>
		/// <param name='min'>
		/// Minimum value.
		/// </param>
		/// <param name='max'>
		/// Max value.
		/// </param>
		/// <param name='minName'>
		/// Minimum value name used by the inspector.
		/// </param>
		/// <param name='maxName'>
		/// Max value name used by the inspector.
		/// </param>
		public RangeLabelAttribute(float min, float max, string minName, string maxName)
		{
			this.min = min;
			this.max = max;
			this.minName = minName;
			this.maxName = maxName;
		}
	}
}
