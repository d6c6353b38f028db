/*
 * Stores the part of the agent's desired velocity that points along its transform's forward axis.
 * Vector3.Project keeps only that component: desired (3, 0, 4) with forward (0, 0, 1) gives (0, 0,
 * 4). A velocity pointing opposite to forward gives a backward vector.
 */
namespace elbeRo.Statemachine.Actions.NavMeshAgent
{
    using UnityEngine;

    using System;
    
    [AddComponentMenu("NavMeshAgent/Get Projected Velocity")]
    public sealed class GetProjectedVelocity : AbstractNavMeshAgentAction
    {
        [Parameter(AllowedType = ParameterAttribute.Type.ParameterReference)]
        [SerializeField]
        private Vector3Parameter result;
        [SerializeField]
        private bool everyFrame;

        public override void OnStateEnter()
        {
            base.OnStateEnter();

            this.result.Value = Vector3.Project(this.navMeshAgent.desiredVelocity, this.navMeshAgent.transform.forward);
        }

        public override void OnStateUpdated()
        {
            base.OnStateUpdated();

            if(this.everyFrame)
                this.result.Value = Vector3.Project(this.navMeshAgent.desiredVelocity, this.navMeshAgent.transform.forward);
        }
    }
}
