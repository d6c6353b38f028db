/*
 * Calls Stop on the NavMeshAgent when the state is entered and, with everyFrame set, on every
 * state update, so repeated calls keep halting the agent for the whole state.
 */
using UnityEngine;

namespace elbeRo.Statemachine.Actions.NavMeshAgent
{
    /// <summary>
    /// Stop
    /// </summary>
    [AddComponentMenu("NavMeshAgent/Stop")]
    public sealed class Stop : AbstractNavMeshAgentAction
    {
        [SerializeField]
        private bool everyFrame;

        public override void OnStateEnter()
        {
            base.OnStateEnter();
            navMeshAgent.Stop();
        }

        public override void OnStateUpdated()
        {
            base.OnStateUpdated();

            if (everyFrame) {
                navMeshAgent.Stop();
            }
        }
    }
}
