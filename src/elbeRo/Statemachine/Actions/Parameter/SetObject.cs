/*
 * Assigns value to the referenced object parameter's Value whenever SetParameter runs, which is on
 * state entry and, with everyFrame set, on each update as well.
 */
using UnityEngine;

namespace elbeRo.Statemachine.Actions.Parameter
{
    /// <summary>
    /// Set Object
    /// </summary>
    [AddComponentMenu("Parameter/Set Object")]
    public sealed class SetObject : AbstractParameterAction
    {
        [SerializeField]
        [ParameterAttribute(AllowedType = ParameterAttribute.Type.ParameterReference)]
        private ObjectParameter parameter;

        [SerializeField]
        private ObjectParameter value;

        protected override void SetParameter()
        {
            parameter.Value = value;
        }
    }
}
