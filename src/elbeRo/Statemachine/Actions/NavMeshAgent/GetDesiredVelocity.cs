/*
 * Copies the agent's desiredVelocity into a Vector3 parameter on state entry and, when everyFrame
 * is set, on each update. It reads the agent cached by the base class, so base.OnStateEnter must
 * run first.
 */
namespace elbeRo.Statemachine.Actions.NavMeshAgent
{
    using UnityEngine;

    using System;

    [AddComponentMenu("NavMeshAgent/Get Desired Velocity")]
    public sealed class GetDesiredVelocity : AbstractNavMeshAgentAction
    {
        [SerializeField]
        [Parameter(AllowedType = ParameterAttribute.Type.ParameterReference)]
        private Vector3Parameter result;
        [SerializeField]
        private bool everyFrame;

        public override void OnStateEnter()
        {
            base.OnStateEnter();

            this.result.Value = this.navMeshAgent.desiredVelocity;
        }

        public override void OnStateUpdated()
        {
            base.OnStateUpdated();

            if(this.everyFrame)
                this.result.Value = this.navMeshAgent.desiredVelocity;
        }
    }
}
