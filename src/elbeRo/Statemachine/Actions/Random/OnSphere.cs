/*
 * Writes a random point on a sphere's surface to result on state entry, and on every update when
 * everyFrame is set.
 */
using UnityEngine;

namespace elbeRo.Statemachine.Actions.Random
{
    /// <summary>
    /// Random generate point on sphere
    /// </summary>
    [AddComponentMenu("Random/On Sphere")]
    public sealed class OnSphere : SerializedAction, IStatemachineAction
    {
        [SerializeField]
        [ParameterAttribute(AllowedType = ParameterAttribute.Type.ParameterReference)]
        private Vector3Parameter result;

        [SerializeField]
        private bool everyFrame;

        [SerializeField]
        private FloatParameter radius = 1f;

        public override void OnStateEnter()
        {
            base.OnStateEnter();
            // onUnitSphere always has length 1, so the result lies exactly on the surface; with
            // radius 3 every point is 3 from the origin.
            result.Value = UnityEngine.Random.onUnitSphere * radius;
        }

        public override void OnStateUpdated()
        {
            base.OnStateUpdated();

            if (everyFrame) {
                result.Value = UnityEngine.Random.onUnitSphere * radius;
            }
        }
    }
}
