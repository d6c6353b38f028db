using System;

namespace elbeRo.Statemachine
{
    /// <summary>
    /// A parameter field holding an int: a constant or a reference to a controller parameter.
    /// </summary>
    [Serializable]
    public sealed class IntParameter : AbstractParameter<int>
    {
        protected override int GetValue(StatemachineParameter parameter)
        {
            return parameter.IntValue;
        }

        protected override void SetValue(StatemachineParameter parameter, int value)
        {
            parameter.IntValue = value;
        }

        /// <summary>
        /// The current value; a missing parameter field reads as 0.
        /// </summary>
        public static implicit operator int(IntParameter parameter)
        {
            return (object)parameter == null ? 0 : parameter.Value;
        }

        /// <summary>
        /// A parameter holding value as its constant.
        /// </summary>
        public static implicit operator IntParameter(int value)
        {
            return new IntParameter { value = value };
        }
    }
}
