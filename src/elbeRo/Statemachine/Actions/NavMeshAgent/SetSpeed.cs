/*
 * Writes the speed parameter into the agent's speed on state entry, and on each update when
 * everyFrame is set, so a changing parameter keeps the agent in step.
 */
using UnityEngine;

namespace elbeRo.Statemachine.Actions.NavMeshAgent
{
    /// <summary>
    /// Set Speed
    /// </summary>
    [AddComponentMenu("NavMeshAgent/Set Speed")]
    public sealed class SetSpeed : AbstractNavMeshAgentAction
    {
        [SerializeField]
        private FloatParameter speed;

        [SerializeField]
        private bool everyFrame;

        public override void OnStateEnter()
        {
            base.OnStateEnter();
            // The parameter converts implicitly to float here.
            navMeshAgent.speed = speed;
        }

        public override void OnStateUpdated()
        {
            base.OnStateUpdated();

            if (everyFrame) {
                navMeshAgent.speed = speed;
            }
        }
    }
}
