using System;

namespace elbeRo.Statemachine
{
    /// <summary>
    /// A parameter field holding any object: a constant or a reference to a controller
    /// parameter (set at runtime: a plain object is not serialized by the engine).
    /// </summary>
    [Serializable]
    public sealed class InstanceParameter : AbstractParameter<object>
    {
        protected override object GetValue(StatemachineParameter parameter)
        {
            return parameter.InstanceValue;
        }

        protected override void SetValue(StatemachineParameter parameter, object value)
        {
            parameter.InstanceValue = value;
        }
    }
}
