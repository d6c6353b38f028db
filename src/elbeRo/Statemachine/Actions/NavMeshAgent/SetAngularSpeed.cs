/*
 * Sets the agent's maximum turning speed, in degrees per second, from a float parameter on state
 * entry. When everyFrame is set, it reapplies the value on each update so changes to the parameter
 * take effect.
 */
namespace elbeRo.Statemachine.Actions.NavMeshAgent
{
    using UnityEngine;


    [AddComponentMenu("NavMeshAgent/Set Angular Speed")]
    public sealed class SetAngularSpeed : AbstractNavMeshAgentAction
    {
        [SerializeField]
        private FloatParameter angularSpeed;
        [SerializeField]
        private bool everyFrame;

        public override void OnStateEnter()
        {
            base.OnStateEnter();

            this.navMeshAgent.angularSpeed = this.angularSpeed;
        }

        public override void OnStateUpdated()
        {
            base.OnStateUpdated();

            if(this.everyFrame)
                this.navMeshAgent.angularSpeed = this.angularSpeed;
        }
    }
}
