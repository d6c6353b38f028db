/*
 * Writes a random rotation to the referenced result parameter on state entry, and on every update
 * when everyFrame is set.
 */
using UnityEngine;

namespace elbeRo.Statemachine.Actions.Random
{
    /// <summary>
    /// Random generate rotation
    /// </summary>
    [AddComponentMenu("Random/Rotation")]
    public sealed class Rotation : SerializedAction, IStatemachineAction
    {
        [SerializeField]
        [ParameterAttribute(AllowedType = ParameterAttribute.Type.ParameterReference)]
        private QuaternionParameter result;

        [SerializeField]
        private bool everyFrame;

        public override void OnStateEnter()
        {
            base.OnStateEnter();
            // Random.rotation is a quick random rotation; the RotationUniform action uses
            // rotationUniform instead where even spread matters.
            result.Value = UnityEngine.Random.rotation;
        }

        public override void OnStateUpdated()
        {
            base.OnStateUpdated();

            if (everyFrame) {
                result.Value = UnityEngine.Random.rotation;
            }
        }
    }
}
