/*
 * Scales vector a by the float multiplier and writes it to result on state entry, and again on
 * each update when everyFrame is set. Every component is multiplied, so (1, -2) times 3 gives (3,
 * -6), and a multiplier of 0 yields the zero vector.
 */
namespace elbeRo.Statemachine.Actions.Math.Vector2
{
    using UnityEngine;

    using System;

    [AddComponentMenu("Math/Vector2/Multiply")]
    public sealed class Multiply : SerializedAction, IStatemachineAction
    {
        [SerializeField]
        private Vector2Parameter a;
        [SerializeField]
        private FloatParameter multiplier;
        [SerializeField]
        private bool everyFrame;
        [SerializeField]
        [Parameter(AllowedType = ParameterAttribute.Type.ParameterReference)]
        private Vector2Parameter result;

        public override void OnStateEnter()
        {
            base.OnStateEnter();

            this.result.Value = this.a.Value * this.multiplier;
        }

        public override void OnStateUpdated()
        {
            base.OnStateUpdated();

            if(this.everyFrame == true)
                this.result.Value = this.a.Value * this.multiplier;
        }
    }
}
