/*
 * Stores the straight-line distance between points a and b in a float parameter on state entry,
 * and recomputes it on each update when everyFrame is set. Both inputs convert implicitly to
 * Vector2. For example, (0, 0) and (3, 4) give 5.
 */
namespace elbeRo.Statemachine.Actions.Math.Vector2
{
    using UnityEngine;

    using System;

    [AddComponentMenu("Math/Vector2/Distance")]
    public sealed class Distance : SerializedAction, IStatemachineAction
    {
        [SerializeField]
        private Vector2Parameter a;
        [SerializeField]
        private Vector2Parameter b;
        [SerializeField]
        private bool everyFrame;
        [SerializeField]
        [Parameter(AllowedType = ParameterAttribute.Type.ParameterReference)]
        private FloatParameter result;

        public override void OnStateEnter()
        {
            base.OnStateEnter();

            this.result.Value = Vector2.Distance(this.a, this.b);
        }

        public override void OnStateUpdated()
        {
            base.OnStateUpdated();

            if(this.everyFrame == true)
                this.result.Value = Vector2.Distance(this.a, this.b);
        }
    }
}
