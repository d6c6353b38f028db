/*
 * Writes a random 2D point to result on state entry, and on every update when everyFrame is set.
 */
using UnityEngine;

namespace elbeRo.Statemachine.Actions.Random
{
    /// <summary>
    /// Random generate point inside circle
    /// </summary>
    [AddComponentMenu("Random/Inside Circle")]
    public sealed class InsideCircle : SerializedAction, IStatemachineAction
    {
        [SerializeField]
        [ParameterAttribute(AllowedType = ParameterAttribute.Type.ParameterReference)]
        private Vector2Parameter result;

        [SerializeField]
        private bool everyFrame;

        [SerializeField]
        private FloatParameter radius = 1f;

        public override void OnStateEnter()
        {
            base.OnStateEnter();
            // insideUnitCircle lies within distance 1 of the origin, so radius 2.5 gives a point
            // up to 2.5 away; the default radius of 1 leaves the unit circle as is.
            result.Value = UnityEngine.Random.insideUnitCircle * radius;
        }

        public override void OnStateUpdated()
        {
            base.OnStateUpdated();

            if (everyFrame) {
                result.Value = UnityEngine.Random.insideUnitCircle * radius;
            }
        }
    }
}
