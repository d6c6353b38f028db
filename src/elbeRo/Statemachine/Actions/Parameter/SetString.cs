/*
 * Writes the value string into the referenced string parameter each time SetParameter runs, that
 * is on state entry and, with everyFrame set, on each update.
 */
using UnityEngine;

namespace elbeRo.Statemachine.Actions.Parameter
{
    /// <summary>
    /// Set String
    /// </summary>
    [AddComponentMenu("Parameter/Set String")]
    public sealed class SetString : AbstractParameterAction
    {
        [SerializeField]
        [ParameterAttribute(AllowedType = ParameterAttribute.Type.ParameterReference)]
        private StringParameter parameter;

        [SerializeField]
        private StringParameter value;

        protected override void SetParameter()
        {
            parameter.Value = value;
        }
    }
}
