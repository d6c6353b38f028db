using System;
using UnityEngine;

namespace elbeRo.Statemachine
{
    /// <summary>
    /// A parameter field holding a Quaternion: a constant or a reference to a controller parameter.
    /// </summary>
    [Serializable]
    public sealed class QuaternionParameter : AbstractParameter<Quaternion>
    {
        protected override Quaternion GetValue(StatemachineParameter parameter)
        {
            return parameter.QuaternionValue;
        }

        protected override void SetValue(StatemachineParameter parameter, Quaternion value)
        {
            parameter.QuaternionValue = value;
        }

        /// <summary>
        /// The current value; a missing parameter field reads as Quaternion.identity.
        /// </summary>
        public static implicit operator Quaternion(QuaternionParameter parameter)
        {
            return (object)parameter == null ? Quaternion.identity : parameter.Value;
        }
    }
}
