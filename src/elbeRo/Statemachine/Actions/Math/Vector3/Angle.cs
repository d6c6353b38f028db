/*
 * Writes the angle in degrees between from and to into a float parameter on state entry, and again
 * on each update when everyFrame is set. Unity's Vector3.Angle is unsigned, so the value lies
 * between 0 and 180. For example, (1, 0, 0) and (0, 0, 1) give 90.
 */
namespace elbeRo.Statemachine.Actions.Math.Vector3
{
    using UnityEngine;

    using System;

    [AddComponentMenu("Math/Vector3/Angle")]
    public sealed class Angle : SerializedAction, IStatemachineAction
    {
        [SerializeField]
        private Vector3Parameter from;
        [SerializeField]
        private Vector3Parameter to;
        [SerializeField]
        private bool everyFrame;
        [SerializeField]
        [Parameter(AllowedType = ParameterAttribute.Type.ParameterReference)]
        private FloatParameter result;

        public override void OnStateEnter()
        {
            base.OnStateEnter();

            this.result.Value = Vector3.Angle(this.from, this.to);
        }

        public override void OnStateUpdated()
        {
            base.OnStateUpdated();

            if(this.everyFrame == true)
                this.result.Value = Vector3.Angle(this.from, this.to);
        }
    }
}
