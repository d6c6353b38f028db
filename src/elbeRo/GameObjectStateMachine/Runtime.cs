/*
 * State machine runtime bound to one GameObject: it passes the controller to the base runtime and
 * keeps the GameObject in a private field. GameObjectStatemachine casts the base Statemachine to
 * this namespace's StateMachine, giving null for other types.
 */
using elbeRo.Attributes;
using elbeRo.Statemachine;
using elbeRo.Statemachine.Conditions;
using elbeRo.Database;
using UnityEngine;

namespace elbeRo.GameObjectStateMachine
{
    public sealed class Runtime : StatemachineRuntime
    {
        #region Variables

        GameObject gameObject;

        #endregion

        #region Constructors
        public Runtime(GameObjectController controller, GameObject gameObject)
            : base(controller)
        {
            this.gameObject = gameObject;
        }
        #endregion

        #region Properties
        public StateMachine GameObjectStatemachine
        {
            get
            {
                return Statemachine as StateMachine;
            }
        }
        #endregion
    }
}
