/*
 * Base for conditions of the GameObject state machine; Validate only defers to the base class, and
 * subclasses may override it further.
 */
using elbeRo.Attributes;
using elbeRo.Statemachine.Conditions;
using elbeRo.Database;
using UnityEngine;

namespace elbeRo.GameObjectStateMachine.Conditions
{
    public abstract class AbstractCondition : SerializedCondition, ICondition
    {
        #region Constructors
        protected AbstractCondition()
        {


        }
        #endregion
        #region Methods
        public override bool Validate()
        {
            return base.Validate();
        }
        #endregion
    }
}
