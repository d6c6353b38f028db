/*
 * Adds vectors a and b and stores the sum in result, which references an existing Vector3
 * parameter. The sum is computed once on state entry and again on every state update when
 * everyFrame is set. For example, (1, 2, 3) plus (4, 0, -1) gives (5, 2, 2).
 */
namespace elbeRo.Statemachine.Actions.Math.Vector3
{
    using UnityEngine;

    using System;

    [AddComponentMenu("Math/Vector3/Add")]
    public sealed class Add : SerializedAction, IStatemachineAction
    {
        [SerializeField]
        private Vector3Parameter a;
        [SerializeField]
        private Vector3Parameter b;
        [SerializeField]
        private bool everyFrame;
        [SerializeField]
        [Parameter(AllowedType = ParameterAttribute.Type.ParameterReference)]
        private Vector3Parameter result;

        public override void OnStateEnter()
        {
            base.OnStateEnter();

            this.result.Value = this.a.Value + this.b.Value;
        }

        public override void OnStateUpdated()
        {
            base.OnStateUpdated();

            if(this.everyFrame == true)
                this.result.Value = this.a.Value + this.b.Value;
        }
    }
}
