using UnityEngine;

namespace elbeRo.Attributes {
	/// <summary>
	/// A drop-down selector for animator states.
	/// </summary>
	public class AnimatorStateAttribute : PropertyAttribute
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="elbeRo.Attributes.AnimatorStateAttribute"/> class.
		/// </summary>
		public AnimatorStateAttribute ()
		{
		}

		/// <summary>
		/// Gets or sets the target animator component.
		/// </summary>
		/// <value>
		/// The target.
		/// </value>
		public string Target
		{
			// Names the animator whose states are listed.
			get; set;
		}
	}

}
