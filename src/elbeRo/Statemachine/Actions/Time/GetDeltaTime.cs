/*
 * Stores the last frame's time step in the referenced store parameter on state entry, and on every
 * update when everyFrame is set.
 */
using UnityEngine;

namespace elbeRo.Statemachine.Actions.Time
{
    /// <summary>
    /// Get DeltaTime
    /// </summary>
    [AddComponentMenu("Time/Get DeltaTime")]
    public sealed class GetDeltaTime : SerializedAction, IStatemachineAction
    {
        [SerializeField]
        [ParameterAttribute(AllowedType = ParameterAttribute.Type.ParameterReference)]
        private FloatParameter store;

        [SerializeField]
        private bool everyFrame;

        [SerializeField]
        private bool unscaled = true;

        public override void OnStateEnter()
        {
            base.OnStateEnter();

            // unscaled defaults to true, giving unscaledDeltaTime, which ignores Time.timeScale;
            // with timeScale 0.5 and a 0.02 second frame, deltaTime is 0.01 while
            // unscaledDeltaTime stays 0.02.
            store.Value = !unscaled ? UnityEngine.Time.deltaTime : UnityEngine.Time.unscaledDeltaTime;
        }

        public override void OnStateUpdated()
        {
            base.OnStateUpdated();

            if (everyFrame) {
                store.Value = !unscaled ? UnityEngine.Time.deltaTime : UnityEngine.Time.unscaledDeltaTime;
            }
        }
    }
}
