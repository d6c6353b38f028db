/*
 * Despite its name, stores the squared length of vector in a float parameter, not a square root:
 * (3, 4) gives 25. It runs on state entry and on each update when everyFrame is set. Comparing
 * squared lengths avoids a square root.
 */
namespace elbeRo.Statemachine.Actions.Math.Vector2
{
    using UnityEngine;

    using System;

    [AddComponentMenu("Math/Vector2/Get Sqrt Magnitude")]
    public sealed class SqrtMagnitude : SerializedAction, IStatemachineAction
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

            this.result.Value = this.vector.Value.sqrMagnitude;
        }

        public override void OnStateUpdated()
        {
            base.OnStateUpdated();

            if(this.everyFrame == true)
                this.result.Value = this.vector.Value.sqrMagnitude;
        }
    }
}
