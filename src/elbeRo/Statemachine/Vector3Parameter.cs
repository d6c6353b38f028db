using System;
using UnityEngine;

namespace elbeRo.Statemachine
{
    /// <summary>
    /// A parameter field holding a Vector3: a constant or a reference to a controller parameter.
    /// </summary>
    [Serializable]
    public sealed class Vector3Parameter : AbstractParameter<Vector3>
    {
        protected override Vector3 GetValue(StatemachineParameter parameter)
        {
            return parameter.Vector3Value;
        }

        protected override void SetValue(StatemachineParameter parameter, Vector3 value)
        {
            parameter.Vector3Value = value;
        }

        /// <summary>
        /// The current value; a missing parameter field reads as Vector3.zero.
        /// </summary>
        public static implicit operator Vector3(Vector3Parameter parameter)
        {
            return (object)parameter == null ? Vector3.zero : parameter.Value;
        }
    }
}
