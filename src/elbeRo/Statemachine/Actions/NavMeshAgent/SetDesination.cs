/*
 * Sends a position to the NavMeshAgent held by the base class as its destination on state entry,
 * and again on each state update when everyFrame is set.
 */
using UnityEngine;

namespace elbeRo.Statemachine.Actions.NavMeshAgent
{
    /// <summary>
    /// Set Desination
    /// </summary>
    [AddComponentMenu("NavMeshAgent/Set Desination")]
    public sealed class SetDesination : AbstractNavMeshAgentAction
    {
        [SerializeField]
        private Vector3Parameter destination;

        [SerializeField]
        [ParameterAttribute(Optional = true, AllowedType = ParameterAttribute.Type.ParameterReference)]
        private GameObjectParameter target;

        [SerializeField]
        private bool everyFrame;

        public override void OnStateEnter()
        {
            base.OnStateEnter();
            // When target holds no object, the fixed destination vector is used; otherwise the
            // target's current transform position is used, so a set target overrides destination.
            navMeshAgent.SetDestination(!target.Value ? destination.Value : target.Value.transform.position);
        }

        public override void OnStateUpdated()
        {
            base.OnStateUpdated();

            if (everyFrame) {
                navMeshAgent.SetDestination(!target.Value ? destination.Value : target.Value.transform.position);
            }
        }
    }
}
