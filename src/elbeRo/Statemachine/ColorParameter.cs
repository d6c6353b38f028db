using System;
using UnityEngine;

namespace elbeRo.Statemachine
{
    /// <summary>
    /// A parameter field holding a Color: a constant or a reference to a controller parameter.
    /// </summary>
    [Serializable]
    public sealed class ColorParameter : AbstractParameter<Color>
    {
        protected override Color GetValue(StatemachineParameter parameter)
        {
            return parameter.ColorValue;
        }

        protected override void SetValue(StatemachineParameter parameter, Color value)
        {
            parameter.ColorValue = value;
        }

        /// <summary>
        /// The current value; a missing parameter field reads as default(Color).
        /// </summary>
        public static implicit operator Color(ColorParameter parameter)
        {
            return (object)parameter == null ? default(Color) : parameter.Value;
        }
    }
}
