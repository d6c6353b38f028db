/*
 * Copies the value Vector3 into the referenced Vector3 parameter each time the base class calls
 * SetParameter, on entry and, with everyFrame set, every update.
 */
using UnityEngine;

namespace elbeRo.Statemachine.Actions.Parameter
{
    /// <summary>
    /// Set Vector3
    /// </summary>
    [AddComponentMenu("Parameter/Set Vector3")]
    public sealed class SetVector3 : AbstractParameterAction
    {
        [SerializeField]
        [ParameterAttribute(AllowedType = ParameterAttribute.Type.ParameterReference)]
        private Vector3Parameter parameter;

        [SerializeField]
        private Vector3Parameter value;

        protected override void SetParameter()
        {
            parameter.Value = value;
        }
    }
}
