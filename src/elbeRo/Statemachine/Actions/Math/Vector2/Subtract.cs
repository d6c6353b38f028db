/*
 * Writes a minus b into result on state entry and, when everyFrame is set, on every update. The
 * operand order matters: (5, 3) minus (1, 4) gives (4, -1). result must reference an existing
 * Vector2 parameter.
 */
namespace elbeRo.Statemachine.Actions.Math.Vector2
{
    using UnityEngine;

    using System;

    [AddComponentMenu("Math/Vector2/Substract")]
    public sealed class Subtract : SerializedAction, IStatemachineAction
    {
        [SerializeField]
        private Vector2Parameter a;
        [SerializeField]
        private Vector2Parameter b;
        [SerializeField]
        private bool everyFrame;
        [SerializeField]
        [Parameter(AllowedType = ParameterAttribute.Type.ParameterReference)]
        private Vector2Parameter result;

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
