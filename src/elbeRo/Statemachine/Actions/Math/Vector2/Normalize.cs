/*
 * Stores a unit-length copy of vector in result on state entry and, when everyFrame is set, on
 * every update. The direction is kept, so (3, 4) becomes (0.6, 0.8). Unity returns the zero vector
 * when the input is too short to normalize.
 */
namespace elbeRo.Statemachine.Actions.Math.Vector2
{
    using UnityEngine;

    using System;

    [AddComponentMenu("Math/Vector2/Normalize")]
    public sealed class Normalize : SerializedAction, IStatemachineAction
    {
        [SerializeField]
        private Vector2Parameter vector;
        [SerializeField]
        private bool everyFrame;
        [SerializeField]
        [Parameter(AllowedType = ParameterAttribute.Type.ParameterReference)]
        private Vector2Parameter result;

        public override void OnStateEnter()
        {
            base.OnStateEnter();

            this.result.Value = this.vector.Value.normalized;
        }

        public override void OnStateUpdated()
        {
            base.OnStateUpdated();

            if(this.everyFrame == true)
                this.result.Value = this.vector.Value.normalized;
        }
    }
}
