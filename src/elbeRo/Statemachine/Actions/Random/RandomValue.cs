/*
 * Stores a random float from Random.value in the referenced store parameter on state entry, and on
 * every update when everyFrame is set.
 */
using UnityEngine;

namespace elbeRo.Statemachine.Actions.Random
{
    /// <summary>
    /// Pick a random value between 0 - 1
    /// </summary>
    [AddComponentMenu("Random/Value")]
    public sealed class RandomValue : SerializedAction, IStatemachineAction
    {
        [SerializeField]
        [ParameterAttribute(AllowedType = ParameterAttribute.Type.ParameterReference)]
        private FloatParameter store;

        [SerializeField]
        private bool everyFrame;

        public override void OnStateEnter()
        {
            base.OnStateEnter();
            // Random.value spans 0.0 to 1.0, with both ends possible, so scale it afterwards when
            // another range is needed.
            store.Value = UnityEngine.Random.value;
        }

        public override void OnStateUpdated()
        {
            base.OnStateUpdated();

            if (everyFrame) {
                store.Value = UnityEngine.Random.value;
            }
        }
    }
}
