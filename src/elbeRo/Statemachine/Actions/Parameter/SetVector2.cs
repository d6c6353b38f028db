/*
 * Copies the value Vector2 into the referenced Vector2 parameter each time the base class calls
 * SetParameter, on entry and, with everyFrame set, every update.
 */
using UnityEngine;

namespace elbeRo.Statemachine.Actions.Parameter
{
    /// <summary>
    /// Set Vector2
    /// </summary>
    [AddComponentMenu("Parameter/Set Vector2")]
    public sealed class SetVector2 : AbstractParameterAction
    {
        [SerializeField]
        [ParameterAttribute(AllowedType = ParameterAttribute.Type.ParameterReference)]
        private Vector2Parameter parameter;

        [SerializeField]
        private Vector2Parameter value;

        protected override void SetParameter()
        {
            parameter.Value = value;
        }
    }
}
