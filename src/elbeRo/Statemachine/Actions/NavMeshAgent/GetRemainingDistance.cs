/*
 * Copies the agent's remaining distance along its current path into a float parameter when the
 * state is entered and, when everyFrame is set, on every update. The agent is the one cached by
 * the base class on entry.
 */
namespace elbeRo.Statemachine.Actions.NavMeshAgent
{
    using UnityEngine;

    using System;

    [AddComponentMenu("NavMeshAgent/Get Remaining Distance")]
    public sealed class GetRemainingDistance : AbstractNavMeshAgentAction
    {
        [SerializeField]
        [Parameter(AllowedType = ParameterAttribute.Type.ParameterReference)]
        private FloatParameter result;
        [SerializeField]
        private bool everyFrame;

        public override void OnStateEnter()
        {
            base.OnStateEnter();

            this.result.Value = this.navMeshAgent.remainingDistance;
        }

        public override void OnStateUpdated()
        {
            base.OnStateUpdated();

            if(this.everyFrame)
                this.result.Value = this.navMeshAgent.remainingDistance;
        }
    }
}
