/*
 * Builds a Vector3 from the float parameters x, y and z and writes it to result on state entry. It
 * repeats this on each update when everyFrame is set, so result follows the three components
 * whenever they change. For example, x 1, y 2 and z 3 give (1, 2, 3).
 */
namespace elbeRo.Statemachine.Actions.Math.Vector3
{
    using UnityEngine;

    using System;

    [AddComponentMenu("Math/Vector3/Set")]
    public sealed class Set : SerializedAction, IStatemachineAction
    {
        [SerializeField]
        private Vector3Parameter vector;
        [SerializeField]
        private FloatParameter x;
        [SerializeField]
        private FloatParameter y;
        [SerializeField]
        private FloatParameter z;
        [SerializeField]
        private bool everyFrame;
        [SerializeField]
        [Parameter(AllowedType = ParameterAttribute.Type.ParameterReference)]
        private Vector3Parameter result;

        public override void OnStateEnter()
        {
            base.OnStateEnter();

            // The field named vector is not read.
            this.result.Value = new Vector3(this.x, this.y, this.z);
        }

        public override void OnStateUpdated()
        {
            base.OnStateUpdated();

            if(this.everyFrame == true)
                this.result.Value = new Vector3(this.x, this.y, this.z);
        }
    }
}
