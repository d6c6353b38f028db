using System;
using System.Collections.Generic;
using elbeRo.Graphs;
using elbeRo.Statemachine.Conditions;
using UnityEngine;

namespace elbeRo.Statemachine
{
    /// <summary>
    /// A transition of a statemachine graph from a source state (null: from any state) to a
    /// destination state, taken when all of its conditions validate.
    /// </summary>
    public class SerializedTransition : ScriptableObject, ITransition
    {
        #region Variables

        [SerializeField]
        private SerializedState source;

        [SerializeField]
        private SerializedState destination;

        [SerializeField]
        private List<SerializedCondition> conditions = new List<SerializedCondition>();

        #endregion

        #region Properties

        /// <summary>
        /// The state the transition leaves; null for a transition from any state.
        /// </summary>
        public SerializedState Source
        {
            get {
                return source;
            }

            internal set {
                source = value;
            }
        }

        /// <summary>
        /// The state the transition leads to.
        /// </summary>
        public SerializedState Destination
        {
            get {
                return destination;
            }

            internal set {
                destination = value;
            }
        }

        INode ITransition.Source
        {
            get {
                return source;
            }
        }

        INode ITransition.Destination
        {
            get {
                return destination;
            }
        }

        /// <summary>
        /// The condition types (usually marker interfaces) this transition accepts; a condition
        /// must be assignable to one of them.
        /// </summary>
        public virtual Type[] ConditionTypes
        {
            get {
                return new Type[] { typeof(SerializedCondition) };
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Adds condition to the conditions that must all validate for the transition to be taken.
        /// </summary>
        /// <exception cref="ArgumentException">condition is not of one of the <see cref="ConditionTypes"/>.</exception>
        public void AddCondition(SerializedCondition condition)
        {
            if (!SerializedState.IsOfType(condition, ConditionTypes)) {
                throw new ArgumentException("Condition type is not allowed in transition '" + name + "'.", "condition");
            }
            conditions.Add(condition);
        }

        /// <summary>
        /// True when every condition validates; a transition without conditions always does.
        /// </summary>
        internal bool Validate()
        {
            for (int i = 0; i < conditions.Count; i++) {
                if (!conditions[i].Validate()) {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Makes the runtime copy of this transition between the copied states, with its
        /// conditions instantiated and their parameters bound to the runtime controller.
        /// </summary>
        internal SerializedTransition InstantiateTransition(Dictionary<SerializedState, SerializedState> states, StatemachineController controller)
        {
            var transition = Instantiate(this);
            transition.name = name;
            transition.source = source ? states[source] : null;
            transition.destination = destination ? states[destination] : null;
            transition.conditions = new List<SerializedCondition>(conditions.Count);
            var parameters = new List<AbstractParameter>();
            for (int i = 0; i < conditions.Count; i++) {
                var condition = Instantiate(conditions[i]);
                parameters.Clear();
                condition.CollectObjectsUsingParameters(parameters);
                controller.BindParameters(parameters);
                transition.conditions.Add(condition);
            }
            return transition;
        }

        #endregion
    }
}
