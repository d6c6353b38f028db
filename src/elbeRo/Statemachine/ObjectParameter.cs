using System;
using UnityEngine;

namespace elbeRo.Statemachine
{
    /// <summary>
    /// A parameter field holding any engine object: a constant or a reference to a controller parameter.
    /// </summary>
    [Serializable]
    public sealed class ObjectParameter : AbstractParameter<UnityEngine.Object>
    {
        protected override UnityEngine.Object GetValue(StatemachineParameter parameter)
        {
            return parameter.ObjectValue;
        }

        protected override void SetValue(StatemachineParameter parameter, UnityEngine.Object value)
        {
            parameter.ObjectValue = value;
        }

        /// <summary>
        /// The current value; a missing parameter field reads as null.
        /// </summary>
        public static implicit operator UnityEngine.Object(ObjectParameter parameter)
        {
            return (object)parameter == null ? null : parameter.Value;
        }
    }
}
