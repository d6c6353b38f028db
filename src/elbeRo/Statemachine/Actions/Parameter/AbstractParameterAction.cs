/*
 * Base for actions that write one statemachine parameter: subclasses implement SetParameter, which
 * runs on state entry and, when everyFrame is set, on each state update.
 */
using UnityEngine;

namespace elbeRo.Statemachine.Actions.Parameter
{
    public abstract class AbstractParameterAction : SerializedAction, IStatemachineAction
    {
        [SerializeField]
        protected bool everyFrame;

        public StatemachineController Controller
        {
            get {
                // The as casts give null for other types, so a parent statemachine that is not a
                // SerializedStatemachine throws here, and a controller of another type returns
                // null.
                return (Parent.ParentStatemachine as SerializedStatemachine).Controller as StatemachineController;
            }
        }

        public override void OnStateEnter()
        {
            base.OnStateEnter();
            SetParameter();
        }

        public override void OnStateUpdated()
        {
            base.OnStateUpdated();

            if (everyFrame) {
                SetParameter();
            }
        }

        protected abstract void SetParameter();
    }
}
