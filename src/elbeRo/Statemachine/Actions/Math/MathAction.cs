/*
 * Reads a numeric parameter, applies one arithmetic operation with a float argument, and writes
 * the result into another parameter when the state is entered. Source and target are both
 * references to existing parameters. The work happens only when their types are equal and are Int
 * or Float; any other pairing is skipped without notice. The value is held in a double during the
 * operation and narrowed to the target's type at the end.
 */
using UnityEngine;

using System;

namespace elbeRo.Statemachine.Actions.Math
{
    [AddComponentMenu("Math/Math")]
    public sealed class MathAction : SerializedAction, IStatemachineAction
    {
        public enum Operation
        {
            Add,
            Subtract,
            Multiply,
            Divide,
            Max,
            Min
        }

        [SerializeField]
        [Parameter(AllowedType = ParameterAttribute.Type.ParameterReference)]
        private AbstractParameter source;

        [SerializeField]
        private Operation operation;

        [SerializeField]
        private FloatParameter argument;

        [SerializeField]
        [Parameter(AllowedType = ParameterAttribute.Type.ParameterReference)]
        private AbstractParameter target;

        public override void OnStateEnter()
        {
            base.OnStateEnter();

            ParameterType sourceType = this.source.Parameter.type;
            ParameterType targetType = this.target.Parameter.type;

            if(sourceType == targetType)
            {
                if(sourceType == ParameterType.Int || sourceType == ParameterType.Float)
                {
                    double sourceValue = 0;

                    if(sourceType == ParameterType.Int)
                        sourceValue = this.source.Parameter.IntValue;
                    else if(sourceType == ParameterType.Float)
                        sourceValue = this.source.Parameter.FloatValue;

                    // argument converts to float and is widened to double in each case. Max and
                    // Min keep the larger or smaller of the two values, so source 3 with Max and
                    // argument 5 gives 5.
                    switch(this.operation)
                    {
                        case Operation.Add:
                            sourceValue += this.argument;

                            break;

                        case Operation.Subtract:
                            sourceValue -= this.argument;

                            break;

                        case Operation.Multiply:
                            sourceValue *= this.argument;

                            break;

                        case Operation.Divide:
                            sourceValue /= this.argument;

                            break;

                        case Operation.Max:
                            sourceValue = System.Math.Max(this.argument, sourceValue);

                            break;

                        case Operation.Min:
                            sourceValue = System.Math.Min(this.argument, sourceValue);

                            break;
                    }

                    // targetType equals sourceType here, so an Int source always ends as an Int.
                    // For example, 7 divided by 2 gives 3.5, and the cast truncates it to 3.
                    if(targetType == ParameterType.Int)
                        target.Parameter.IntValue = (int)sourceValue;
                    else if(targetType == ParameterType.Float)
                        target.Parameter.FloatValue = (float)sourceValue;
                }
            }
        }
    }
}
