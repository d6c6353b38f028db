/*
 * Builds a Vector2 from the float parameters x and y and writes it to result on state entry. It
 * repeats this on each update when everyFrame is set, so result follows x and y whenever they
 * change. For example, x 2 and y 5 give (2, 5).
 */
namespace elbeRo.Statemachine.Actions.Math.Vector2
{
    using UnityEngine;

    using System;

    [AddComponentMenu("Math/Vector2/Set")]
    public sealed class Set : SerializedAction, IStatemachineAction
    {
        [SerializeField]
        private Vector2Parameter vector;
        [SerializeField]
        private FloatParameter x;
        [SerializeField]
        private FloatParameter y;
        [SerializeField]
        private bool everyFrame;
        [SerializeField]
        [Parameter(AllowedType = ParameterAttribute.Type.ParameterReference)]
        private Vector2Parameter result;

        public override void OnStateEnter()
        {
            base.OnStateEnter();

            // The field named vector is not read.
            this.result.Value = new Vector2(this.x, this.y);
        }

        public override void OnStateUpdated()
        {
            base.OnStateUpdated();

            if(this.everyFrame == true)
                this.result.Value = new Vector2(this.x, this.y);
        }
    }
}
