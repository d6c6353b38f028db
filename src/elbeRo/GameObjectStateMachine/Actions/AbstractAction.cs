/*
 * Base for actions of the GameObject state machine. Runtime goes from the parent's state machine
 * to its controller and casts the controller's runtime; a parent outside this namespace's
 * StateMachine makes that chain throw on null.
 */
using elbeRo.Attributes;
using elbeRo.Statemachine;
using elbeRo.Database;
using UnityEngine;

namespace elbeRo.GameObjectStateMachine.Actions
{
    public abstract class AbstractAction : SerializedAction, IAction
    {
        #region Constructors
        protected AbstractAction()
        {


        }
        #endregion
        #region Properties
        public Runtime Runtime
        {
            get
            {
                return ((Parent.ParentStatemachine as StateMachine).Controller as StatemachineController).Runtime as Runtime;
            }
        }
        #endregion
    }
}
