/*
 * On state entry, copies the bool parameter into the agent's autoTraverseOffMeshLink, which
 * decides whether the agent crosses off-mesh links by itself.
 */
namespace elbeRo.Statemachine.Actions.NavMeshAgent
{
    using UnityEngine;


    [AddComponentMenu("NavMeshAgent/Set Autotraverse Off Mesh Link")]
    public sealed class SetAutotraverseOffMeshLink : AbstractNavMeshAgentAction
    {
        [SerializeField]
        private BoolParameter autoTraverseOffMeshLink;

        public override void OnStateEnter()
        {
            base.OnStateEnter();

            this.navMeshAgent.autoTraverseOffMeshLink = this.autoTraverseOffMeshLink;
        }
    }
}
