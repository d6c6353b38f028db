/*
 * Copies the value quaternion into the referenced quaternion parameter whenever the base class
 * calls SetParameter: on state entry, and on every update too when everyFrame is set.
 */
using UnityEngine;

namespace elbeRo.Statemachine.Actions.Parameter
{
    /// <summary>
    /// Set Quaternion
    /// </summary>
    [AddComponentMenu("Parameter/Set Quaternion")]
    public sealed class SetQuaternion : AbstractParameterAction
    {
        [SerializeField]
        [ParameterAttribute(AllowedType = ParameterAttribute.Type.ParameterReference)]
        private QuaternionParameter parameter;

        [SerializeField]
        private QuaternionParameter value;

        protected override void SetParameter()
        {
            parameter.Value = value;
        }
    }
}
