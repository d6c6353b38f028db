using System;
using UnityEngine;

namespace elbeRo.Attributes {
	/// <summary>
	/// A space attribute after the variable.
	/// </summary>
	[AttributeUsage(AttributeTargets.Field, Inherited = true,
	                AllowMultiple = false)]
	public class PostSpaceAttribute : SpaceAttribute
	{
		/// <summary>
		/// The height is passed to SpaceAttribute as the gap.
		/// </summary>
		public PostSpaceAttribute(float height): base(height)
		{
		}
	}
}
