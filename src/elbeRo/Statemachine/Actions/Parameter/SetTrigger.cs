/*
 * Assigns value to the referenced trigger parameter whenever SetParameter runs: once on state
 * entry, and again on every update when everyFrame is set.
 */
using UnityEngine;

namespace elbeRo.Statemachine.Actions.Parameter
{
    /// <summary>
    /// Set Trigger
    /// </summary>
    [AddComponentMenu("Parameter/Set Trigger")]
    public sealed class SetTrigger : AbstractParameterAction
    {
        [SerializeField]
        [ParameterAttribute(AllowedType = ParameterAttribute.Type.ParameterReference)]
        private TriggerParameter parameter;

        [SerializeField]
        private TriggerParameter value;

        protected override void SetParameter()
        {
            parameter.Value = value;
        }
    }
}
