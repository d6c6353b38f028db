/*
 * On state entry, tells the cached NavMeshAgent to resume moving along its path.
 */
namespace elbeRo.Statemachine.Actions.NavMeshAgent
{
    using UnityEngine;


    [AddComponentMenu("NavMeshAgent/Resume")]
    public sealed class Resume : AbstractNavMeshAgentAction
    {
        public override void OnStateEnter()
        {
            base.OnStateEnter();

            this.navMeshAgent.Resume();
        }
    }
}
