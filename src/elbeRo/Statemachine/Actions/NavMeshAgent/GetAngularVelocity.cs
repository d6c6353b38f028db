/*
 * An empty menu path hides this action from the Add Component menu. On state entry it only runs
 * the base agent lookup.
 */
namespace elbeRo.Statemachine.Actions.NavMeshAgent
{
    using UnityEngine;

    using System;
    
    [AddComponentMenu("")]
    public sealed class GetAngularVelocity : AbstractNavMeshAgentAction
    {
        [Parameter(AllowedType = ParameterAttribute.Type.ParameterReference)]
        [SerializeField]
        private FloatParameter result;

        public override void OnStateEnter()
        {
            base.OnStateEnter();
        }
    }
}
