/*
 * Moves result a fraction of the way from a toward b, with the fraction taken from frame time and
 * smooth. everyFrame defaults to true here, unlike the sibling actions, so the result is
 * recomputed on every state update unless that flag is cleared. Each call interpolates from the
 * current value of a, not from the previous result, so a and b alone decide where the value lands.
 */
namespace elbeRo.Statemachine.Actions.Math.Vector3
{
    using UnityEngine;

    using System;
    
    [AddComponentMenu("Math/Vector3/Lerp")]
    public sealed class Lerp : SerializedAction, IStatemachineAction
    {
        [SerializeField]
        private Vector3Parameter a;
        [SerializeField]
        private Vector3Parameter b;
        [SerializeField]
        private FloatParameter smooth;
        [SerializeField]
        private bool unscaled;
        [SerializeField]
        [Parameter(AllowedType = ParameterAttribute.Type.ParameterReference)]
        private Vector3Parameter result;
        [SerializeField]
        private bool everyFrame = true;

        public override void OnStateEnter()
        {
            base.OnStateEnter();

            // The step is deltaTime, or unscaledDeltaTime when unscaled, × smooth. t is
            // clamped to the range 0 to 1, so for example 0.016 × 5 = 0.08 moves 8% of the way.
            this.result.Value = Vector3.Lerp(this.a, this.b, (this.unscaled == false ? Time.deltaTime : Time.unscaledDeltaTime) * this.smooth);
        }

        public override void OnStateUpdated()
        {
            base.OnStateUpdated();

            if(this.everyFrame == true)
                this.result.Value = Vector3.Lerp(this.a, this.b, (this.unscaled == false ? Time.deltaTime : Time.unscaledDeltaTime) * this.smooth);
        }
    }
}
