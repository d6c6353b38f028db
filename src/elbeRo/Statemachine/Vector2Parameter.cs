using System;
using UnityEngine;

namespace elbeRo.Statemachine
{
    /// <summary>
    /// A parameter field holding a Vector2: a constant or a reference to a controller parameter.
    /// </summary>
    [Serializable]
    public sealed class Vector2Parameter : AbstractParameter<Vector2>
    {
        protected override Vector2 GetValue(StatemachineParameter parameter)
        {
            return parameter.Vector2Value;
        }

        protected override void SetValue(StatemachineParameter parameter, Vector2 value)
        {
            parameter.Vector2Value = value;
        }

        /// <summary>
        /// The current value; a missing parameter field reads as Vector2.zero.
        /// </summary>
        public static implicit operator Vector2(Vector2Parameter parameter)
        {
            return (object)parameter == null ? Vector2.zero : parameter.Value;
        }
    }
}
