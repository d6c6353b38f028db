/*
 * Writes a random rotation to the referenced result parameter on state entry, and on every update
 * when everyFrame is set.
 */
using UnityEngine;

namespace elbeRo.Statemachine.Actions.Random
{
    /// <summary>
    /// Random generate rotation uniform
    /// </summary>
    [AddComponentMenu("Random/Rotation Uniform")]
    public sealed class RotationUniform : SerializedAction, IStatemachineAction
    {
        [SerializeField]
        [ParameterAttribute(AllowedType = ParameterAttribute.Type.ParameterReference)]
        private QuaternionParameter result;

        [SerializeField]
        private bool everyFrame;

        public override void OnStateEnter()
        {
            base.OnStateEnter();
            // rotationUniform spreads results evenly over all orientations, unlike Random.rotation
            // used by the Rotation action, at some extra cost per call.
            result.Value = UnityEngine.Random.rotationUniform;
        }

        public override void OnStateUpdated()
        {
            base.OnStateUpdated();

            if (everyFrame) {
                result.Value = UnityEngine.Random.rotationUniform;
            }
        }
    }
}
