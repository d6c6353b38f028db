/*
 * Copies the agent's current velocity into a Vector3 parameter on state entry, and again on each
 * state update when everyFrame is set. It uses the agent that the base class cached on entry.
 */
namespace elbeRo.Statemachine.Actions.NavMeshAgent
{
    using UnityEngine;

    using System;

    [AddComponentMenu("NavMeshAgent/Get Velocity")]
    public sealed class GetVelocity : AbstractNavMeshAgentAction
    {
        [Parameter(AllowedType = ParameterAttribute.Type.ParameterReference)]
        [SerializeField]
        private Vector3Parameter result;
        [SerializeField]
        private bool everyFrame;

        public override void OnStateEnter()
        {
            base.OnStateEnter();

            this.result.Value = this.navMeshAgent.velocity;
        }

        public override void OnStateUpdated()
        {
            base.OnStateUpdated();

            if(this.everyFrame)
                this.result.Value = this.navMeshAgent.velocity;
        }
    }
}
