/*
 * Scales vector a by the float multiplier and writes it to result on state entry, and again on
 * each update when everyFrame is set. Every component is multiplied, so (1, -2, 0.5) times 2 gives
 * (2, -4, 1), and a multiplier of 0 yields the zero vector.
 */
namespace elbeRo.Statemachine.Actions.Math.Vector3
{
    using UnityEngine;

    using System;

    [AddComponentMenu("Math/Vector3/Multiply")]
    public sealed class Multiply : SerializedAction, IStatemachineAction
    {
        [SerializeField]
        private Vector3Parameter a;
        [SerializeField]
        private FloatParameter multiplier;
        [SerializeField]
        private bool everyFrame;
        [SerializeField]
        [Parameter(AllowedType = ParameterAttribute.Type.ParameterReference)]
        private Vector3Parameter result;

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
