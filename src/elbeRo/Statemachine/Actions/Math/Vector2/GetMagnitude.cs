/*
 * Copies the length of vector into a float parameter on state entry and, when everyFrame is set,
 * on every state update. The length is the square root of the summed squared components, so (3, 4)
 * yields 5.
 */
namespace elbeRo.Statemachine.Actions.Math.Vector2
{
    using UnityEngine;

    using System;

    [AddComponentMenu("Math/Vector2/Get Magnitude")]
    public sealed class GetMagnitude : SerializedAction, IStatemachineAction
    {
        [SerializeField]
        private Vector2Parameter vector;
        [SerializeField]
        private bool everyFrame;
        [SerializeField]
        [Parameter(AllowedType = ParameterAttribute.Type.ParameterReference)]
        private FloatParameter result;

        public override void OnStateEnter()
        {
            base.OnStateEnter();

            this.result.Value = this.vector.Value.magnitude;
        }

        public override void OnStateUpdated()
        {
            base.OnStateUpdated();

            if(this.everyFrame == true)
                this.result.Value = this.vector.Value.magnitude;
        }
    }
}
