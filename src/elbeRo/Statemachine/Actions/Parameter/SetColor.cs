/*
 * Copies the value color into the referenced color parameter whenever SetParameter runs: once on
 * state entry, or on every update too when everyFrame is set.
 */
using UnityEngine;

namespace elbeRo.Statemachine.Actions.Parameter
{
    /// <summary>
    /// Set Color
    /// </summary>
    [AddComponentMenu("Parameter/Set Color")]
    public sealed class SetColor : AbstractParameterAction
    {
        [SerializeField]
        [ParameterAttribute(AllowedType = ParameterAttribute.Type.ParameterReference)]
        private ColorParameter parameter;

        [SerializeField]
        private ColorParameter value;

        protected override void SetParameter()
        {
            parameter.Value = value;
        }
    }
}
