/*
 * Copies the distance parameter into the agent's stoppingDistance on state entry, and on every
 * state update while everyFrame is set.
 */
using UnityEngine;

namespace elbeRo.Statemachine.Actions.NavMeshAgent
{
    /// <summary>
    /// Set Stopping Distance
    /// </summary>
    [AddComponentMenu("NavMeshAgent/Set Stopping Distance")]
    public sealed class SetStoppingDistance : AbstractNavMeshAgentAction
    {
        [SerializeField]
        private FloatParameter distance;

        [SerializeField]
        private bool everyFrame;

        public override void OnStateEnter()
        {
            base.OnStateEnter();
            navMeshAgent.stoppingDistance = distance;
        }

        public override void OnStateUpdated()
        {
            base.OnStateUpdated();

            // Without everyFrame, later changes to distance have no effect until the state is
            // entered again.
            if (everyFrame) {
                navMeshAgent.stoppingDistance = distance;
            }
        }
    }
}
