/*
 * State for the GameObject state machine. StateMachine returns the parent cast to this namespace's
 * StateMachine, or null. ActionTypes lists the two action interfaces a state accepts, the generic
 * state machine actions and this namespace's IAction, and builds a new array on each read.
 */
using System;
using elbeRo.Attributes;
using elbeRo.Statemachine;
using elbeRo.Database;
using UnityEngine;

namespace elbeRo.GameObjectStateMachine.States
{
    public class State : SerializedState, IState
    {
        #region Constructors
        public State()
            : base()
        {
        }
        #endregion
        #region Properties
        public StateMachine StateMachine
        {
            get
            {
                return Parent as StateMachine;
            }
        }
        #endregion
        public override Type[] ActionTypes
        {
            get
            {
                return new Type[] {
        typeof(elbeRo.Statemachine.IStatemachineAction),
                    typeof(elbeRo.GameObjectStateMachine.Actions.IAction),
        };
            }
        }
    }
}
