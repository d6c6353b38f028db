/*
 * Copies the object held by value into the referenced instance parameter when SetParameter runs.
 */
using UnityEngine;

namespace elbeRo.Statemachine.Actions.Parameter
{
    /// <summary>
    /// Set Instance
    /// </summary>
    [AddComponentMenu("Parameter/Set Instance")]
    public sealed class SetInstance : AbstractParameterAction
    {
        [SerializeField]
        [ParameterAttribute(AllowedType = ParameterAttribute.Type.ParameterReference)]
        private InstanceParameter parameter;

        [SerializeField]
        private InstanceParameter value;

        protected override void SetParameter()
        {
            // This reads value.Value explicitly, whereas the other setters assign the value
            // parameter itself.
            parameter.Value = value.Value;
        }
    }
}
