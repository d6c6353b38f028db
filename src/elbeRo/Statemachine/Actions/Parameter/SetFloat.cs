/*
 * Assigns the value float to the referenced float parameter whenever the base class calls
 * SetParameter, on state entry and, with everyFrame set, every update.
 */
using UnityEngine;

namespace elbeRo.Statemachine.Actions.Parameter
{
    /// <summary>
    /// Set Float
    /// </summary>
    [AddComponentMenu("Parameter/Set Float")]
    public sealed class SetFloat : AbstractParameterAction
    {
        [SerializeField]
        [ParameterAttribute(AllowedType = ParameterAttribute.Type.ParameterReference)]
        private FloatParameter parameter;

        [SerializeField]
        private FloatParameter value;

        protected override void SetParameter()
        {
            parameter.Value = value;
        }
    }
}
