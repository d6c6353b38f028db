using UnityEngine;

namespace elbeRo.Attributes {
	/// <summary>
	/// A drop-down selector for animator controller parameters.
	/// </summary>
	public class AnimatorParameterAttribute : PropertyAttribute
	{
		/// <summary>
		/// Only parameters of this type are offered in the drop-down.
		/// </summary>
		public readonly AnimatorControllerParameterType type;

		/// <summary>
		/// Initializes a new instance of the <see cref="elbeRo.Attributes.AnimatorParameterAttribute"/> class.
		/// </summary>
		/// <param name='type'>
		/// The type of the parameter.
		/// </param>
		public AnimatorParameterAttribute(AnimatorControllerParameterType type)
		{
			this.type = type;
		}

		/// <summary>
		/// Gets or sets the target animator component.
		/// </summary>
		/// <value>
		/// The target.
		/// </value>
		public string Target
		{
			// Names the animator component to read parameters from.
			get; set;
		}
	}
}
