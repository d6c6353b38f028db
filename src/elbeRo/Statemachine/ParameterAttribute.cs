using UnityEngine;

namespace elbeRo.Statemachine
{
    /// <summary>
    /// Tells the inspector how a parameter field of an action may be filled: with a constant
    /// value, with a reference to a controller parameter, or with either; and whether it may stay
    /// empty.
    /// </summary>
    public sealed class ParameterAttribute : PropertyAttribute
    {
        /// <summary>
        /// The forms a parameter field accepts.
        /// </summary>
        public enum Type
        {
            /// <summary>A constant value or a parameter reference.</summary>
            Any,
            /// <summary>Only a reference to a controller parameter, typically because the action writes to it.</summary>
            ParameterReference
        }

        /// <summary>
        /// The forms the field accepts; <see cref="Type.Any"/> by default.
        /// </summary>
        public Type AllowedType { get; set; }

        /// <summary>
        /// True when the field may be left without a value or reference.
        /// </summary>
        public bool Optional { get; set; }
    }
}
