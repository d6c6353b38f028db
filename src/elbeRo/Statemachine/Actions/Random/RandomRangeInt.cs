/*
 * Stores a random int between min and max in the referenced store parameter on state entry, and on
 * every update when everyFrame is set.
 */
using UnityEngine;

namespace elbeRo.Statemachine.Actions.Random
{
    /// <summary>
    /// Pick a random integer between minInt and maxInt
    /// </summary>
    [AddComponentMenu("Random/Int Range")]
    public sealed class RandomRangeInt : SerializedAction, IStatemachineAction
    {
        [SerializeField]
        private IntParameter min;

        [SerializeField]
        private IntParameter max;

        [SerializeField]
        [ParameterAttribute(AllowedType = ParameterAttribute.Type.ParameterReference)]
        private IntParameter store;

        [SerializeField]
        private bool everyFrame;

        public override void OnStateEnter()
        {
            base.OnStateEnter();
            // The int overload excludes max, so min 0 and max 3 yields 0, 1 or 2, never 3; with
            // min equal to max, min itself is returned.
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
