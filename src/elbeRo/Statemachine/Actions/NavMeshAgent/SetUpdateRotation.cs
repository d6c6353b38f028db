/*
 * Copies the update parameter into the agent's updateRotation on state entry, and on each update
 * when everyFrame is set.
 */
using UnityEngine;

namespace elbeRo.Statemachine.Actions.NavMeshAgent
{
    /// <summary>
    /// Set Update Rotation to use rotation in NavMeshAgent
    /// </summary>
    [AddComponentMenu("NavMeshAgent/Set Update Rotation")]
    public sealed class SetUpdateRotation : AbstractNavMeshAgentAction
    {
        [SerializeField]
        private BoolParameter update;

        [SerializeField]
        private bool everyFrame;

        public override void OnStateEnter()
        {
            base.OnStateEnter();
            // With false the agent no longer turns the transform, which leaves rotation to other
            // code.
            navMeshAgent.updateRotation = update;
        }

        public override void OnStateUpdated()
        {
            base.OnStateUpdated();

            if (everyFrame) {
                navMeshAgent.updateRotation = update;
            }
        }
    }
}
