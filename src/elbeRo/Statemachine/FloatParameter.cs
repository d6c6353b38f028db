using System;

namespace elbeRo.Statemachine
{
    /// <summary>
    /// A parameter field holding a float: a constant or a reference to a controller parameter.
    /// </summary>
    [Serializable]
    public sealed class FloatParameter : AbstractParameter<float>
    {
        protected override float GetValue(StatemachineParameter parameter)
        {
            return parameter.FloatValue;
        }

        protected override void SetValue(StatemachineParameter parameter, float value)
        {
            parameter.FloatValue = value;
        }

        /// <summary>
        /// The current value; a missing parameter field reads as 0f.
        /// </summary>
        public static implicit operator float(FloatParameter parameter)
        {
            return (object)parameter == null ? 0f : parameter.Value;
        }

        /// <summary>
        /// A parameter holding value as its constant.
        /// </summary>
        public static implicit operator FloatParameter(float value)
        {
            return new FloatParameter { value = value };
        }
    }
}
