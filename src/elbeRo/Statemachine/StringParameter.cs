using System;

namespace elbeRo.Statemachine
{
    /// <summary>
    /// A parameter field holding a string: a constant or a reference to a controller parameter.
    /// </summary>
    [Serializable]
    public sealed class StringParameter : AbstractParameter<string>
    {
        protected override string GetValue(StatemachineParameter parameter)
        {
            return parameter.StringValue;
        }

        protected override void SetValue(StatemachineParameter parameter, string value)
        {
            parameter.StringValue = value;
        }

        /// <summary>
        /// The current value; a missing parameter field reads as null.
        /// </summary>
        public static implicit operator string(StringParameter parameter)
        {
            return (object)parameter == null ? null : parameter.Value;
        }
    }
}
