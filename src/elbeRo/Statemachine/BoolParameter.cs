using System;

namespace elbeRo.Statemachine
{
    /// <summary>
    /// A parameter field holding a bool: a constant or a reference to a controller parameter.
    /// </summary>
    [Serializable]
    public sealed class BoolParameter : AbstractParameter<bool>
    {
        protected override bool GetValue(StatemachineParameter parameter)
        {
            return parameter.BoolValue;
        }

        protected override void SetValue(StatemachineParameter parameter, bool value)
        {
            parameter.BoolValue = value;
        }

        /// <summary>
        /// The current value; a missing parameter field reads as false.
        /// </summary>
        public static implicit operator bool(BoolParameter parameter)
        {
            return (object)parameter == null ? false : parameter.Value;
        }

        /// <summary>
        /// A parameter holding value as its constant.
        /// </summary>
        public static implicit operator BoolParameter(bool value)
        {
            return new BoolParameter { value = value };
        }
    }
}
