/*
 * Writes the value int into the referenced int parameter each time SetParameter runs: on entry,
 * and also on every update with everyFrame set.
 */
using UnityEngine;

namespace elbeRo.Statemachine.Actions.Parameter
{
    /// <summary>
    /// Set Int
    /// </summary>
    [AddComponentMenu("Parameter/Set Int")]
    public sealed class SetInt : AbstractParameterAction
    {
        [SerializeField]
        [ParameterAttribute(AllowedType = ParameterAttribute.Type.ParameterReference)]
        private IntParameter parameter;

        [SerializeField]
        private IntParameter value;

        protected override void SetParameter()
        {
            parameter.Value = value;
        }
    }
}
