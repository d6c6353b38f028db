/*
 * Stores a random float between min and max in the referenced store parameter on state entry, and
 * on every update when everyFrame is set.
 */
using UnityEngine;

namespace elbeRo.Statemachine.Actions.Random
{
    /// <summary>
    /// Pick a random float between minFloat and maxFloat
    /// </summary>
    [AddComponentMenu("Random/Float Range")]
    public sealed class RandomRangeFloat : SerializedAction, IStatemachineAction
    {
        [SerializeField]
        private FloatParameter min;

        [SerializeField]
        private FloatParameter max;

        [SerializeField]
        [ParameterAttribute(AllowedType = ParameterAttribute.Type.ParameterReference)]
        private FloatParameter store;

        [SerializeField]
        private bool everyFrame;

        public override void OnStateEnter()
        {
            base.OnStateEnter();
            // The float overload of Random.Range can return either bound, so min 2 and max 5 may
            // store any value from 2 through 5, including 2 and 5 themselves.
            store.Value = UnityEngine.Random.Range(min.Value, max.Value);
        }

        public override void OnStateUpdated()
        {
            base.OnStateUpdated();

            if (everyFrame) {
                store.Value = UnityEngine.Random.Range(min.Value, max.Value);
            }
        }
    }
}
