/*
 * Writes the value bool into the referenced bool parameter each time the base class calls
 * SetParameter, which is on entry and, with everyFrame, every update.
 */
using UnityEngine;

namespace elbeRo.Statemachine.Actions.Parameter
{
    /// <summary>
    /// Set Bool
    /// </summary>
    [AddComponentMenu("Parameter/Set Bool")]
    public sealed class SetBool : AbstractParameterAction
    {
        [SerializeField]
        [ParameterAttribute(AllowedType = ParameterAttribute.Type.ParameterReference)]
        private BoolParameter parameter;

        [SerializeField]
        private BoolParameter value;

        protected override void SetParameter()
        {
            parameter.Value = value;
        }
    }
}
