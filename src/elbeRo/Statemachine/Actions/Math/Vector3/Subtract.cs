/*
 * Writes a minus b into result on state entry and, when everyFrame is set, on every update. The
 * operand order matters: (5, 3, 1) minus (1, 4, 1) gives (4, -1, 0). result must reference an
 * existing Vector3 parameter.
 */
namespace elbeRo.Statemachine.Actions.Math.Vector3
{
    using UnityEngine;

    using System;

    [AddComponentMenu("Math/Vector3/Substract")]
    public sealed class Subtract : SerializedAction, IStatemachineAction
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

            this.result.Value = this.a.Value - this.b.Value;
        }

        public override void OnStateUpdated()
        {
            base.OnStateUpdated();

            if(this.everyFrame == true)
                this.result.Value = this.a.Value - this.b.Value;
        }
    }
}
