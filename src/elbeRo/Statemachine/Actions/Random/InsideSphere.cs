/*
 * Writes a random 3D point inside a sphere to result on state entry, and on every update when
 * everyFrame is set.
 */
using UnityEngine;

namespace elbeRo.Statemachine.Actions.Random
{
    /// <summary>
    /// Random generate point inside sphere
    /// </summary>
    [AddComponentMenu("Random/Inside Sphere")]
    public sealed class InsideSphere : SerializedAction, IStatemachineAction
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
            // insideUnitSphere lies within distance 1 of the origin, so radius 4 gives a point up
            // to 4 away; the default radius of 1 keeps the unit sphere.
            result.Value = UnityEngine.Random.insideUnitSphere * radius;
        }

        public override void OnStateUpdated()
        {
            base.OnStateUpdated();

            if (everyFrame) {
                result.Value = UnityEngine.Random.insideUnitSphere * radius;
            }
        }
    }
}
