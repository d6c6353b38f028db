/*
 * Stores the straight-line distance between points a and b in a float parameter on state entry,
 * and recomputes it on each update when everyFrame is set. Both inputs convert implicitly to
 * Vector3. For example, (0, 0, 0) and (1, 2, 2) give 3.
 */
namespace elbeRo.Statemachine.Actions.Math.Vector3
{
    using UnityEngine;

    using System;

    [AddComponentMenu("Math/Vector3/Distance")]
    public sealed class Distance : SerializedAction, IStatemachineAction
    {
        [SerializeField]
        private Vector3Parameter a;
        [SerializeField]
        private Vector3Parameter b;
        [SerializeField]
        private bool everyFrame;
        [SerializeField]
        [Parameter(AllowedType = ParameterAttribute.Type.ParameterReference)]
        private FloatParameter result;

        public override void OnStateEnter()
        {
            base.OnStateEnter();

            this.result.Value = Vector3.Distance(this.a, this.b);
        }

        public override void OnStateUpdated()
        {
            base.OnStateUpdated();

            if(this.everyFrame == true)
                this.result.Value = Vector3.Distance(this.a, this.b);
        }
    }
}
