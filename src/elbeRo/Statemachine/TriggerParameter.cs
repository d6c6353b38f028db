using System;

namespace elbeRo.Statemachine
{
    /// <summary>
    /// A parameter field holding a trigger: a constant or a reference to a controller
    /// parameter (kept in the referenced parameter's bool value).
    /// </summary>
    [Serializable]
    public sealed class TriggerParameter : AbstractParameter<bool>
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
        public static implicit operator bool(TriggerParameter parameter)
        {
            return (object)parameter == null ? false : parameter.Value;
        }
    }
}
