/*
 * State machine graph of this namespace; Runtime reaches its controller's runtime and casts it,
 * returning null when that runtime is not this namespace's Runtime.
 */
using elbeRo.Statemachine;
using elbeRo.Attributes;
using elbeRo.Database;
using UnityEngine;

namespace elbeRo.GameObjectStateMachine
{
    public sealed class StateMachine : SerializedStatemachine
    {
        #region Properties
        public StateMachine()
          : base()
        {
        }

        public Runtime Runtime
        {
            get
            {
                return (Controller as StatemachineController).Runtime as Runtime;
            }
        }
        #endregion
    }
}
