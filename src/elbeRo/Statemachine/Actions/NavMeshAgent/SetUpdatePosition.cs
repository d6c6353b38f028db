/*
 * Sets whether the NavMeshAgent moves its transform by copying the update parameter into
 * updatePosition on state entry, and on each update when everyFrame is set.
 */
using UnityEngine;

namespace elbeRo.Statemachine.Actions.NavMeshAgent
{
    /// <summary>
    /// Set Update Position to use Position in NavMeshAgent
    /// </summary>
    [AddComponentMenu("NavMeshAgent/Set Update Position")]
    public sealed class SetUpdatePosition : AbstractNavMeshAgentAction
    {
        [SerializeField]
        private BoolParameter update;

        [SerializeField]
        private bool everyFrame;

        public override void OnStateEnter()
        {
            base.OnStateEnter();
            // False stops the agent from writing its simulated position back to the transform.
            navMeshAgent.updatePosition = update;
        }

        public override void OnStateUpdated()
        {
            base.OnStateUpdated();

            if (everyFrame) {
                navMeshAgent.updatePosition = update;
            }
        }
    }
}
