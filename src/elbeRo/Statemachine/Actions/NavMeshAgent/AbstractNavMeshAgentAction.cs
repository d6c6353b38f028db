/*
 * On state entry, finds the NavMeshAgent on the target or its children and caches it in
 * navMeshAgent. Subclasses read that field, so they must call base.OnStateEnter first.
 */
namespace elbeRo.Statemachine.Actions.NavMeshAgent
{
    using elbeRo.Statemachine.Actions.GameObject;

    using UnityEngine;


    public abstract class AbstractNavMeshAgentAction : AbstractGameObjectAction
    {
        protected UnityEngine.AI.NavMeshAgent navMeshAgent;

        public override void OnStateEnter()
        {
            base.OnStateEnter();

            if(this.gameObject.Value)
                this.navMeshAgent = gameObject.Value.GetComponentInChildren<UnityEngine.AI.NavMeshAgent>();
        }
    }
}
