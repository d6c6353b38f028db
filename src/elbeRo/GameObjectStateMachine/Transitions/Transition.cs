/*
 * Transition whose ConditionTypes lists the accepted condition interfaces, the generic state
 * machine ones and this namespace's ICondition, building a new array on every read.
 */
using System;
using elbeRo.Attributes;
using elbeRo.Statemachine;
using elbeRo.Database;
using UnityEngine;

namespace elbeRo.GameObjectStateMachine.Transitions
{
    public sealed class Transition : SerializedTransition
    {
        public override Type[] ConditionTypes
        {
            get
            {
                return new Type[] {
        typeof(elbeRo.Statemachine.Conditions.IStatemachineCondition),
                    typeof(elbeRo.GameObjectStateMachine.Conditions.ICondition),
        };
            }
        }
    }
}
