using System;
using System.Collections.Generic;
using elbeRo.Graphs;
using UnityEngine;

namespace elbeRo.Statemachine
{
    /// <summary>
    /// A state of a statemachine graph, stored as a ScriptableObject. Its actions are entered,
    /// updated and exited while the state is current; a runtime works on an instantiated copy.
    /// </summary>
    public class SerializedState : ScriptableObject, INode
    {
        #region Variables

        [SerializeField]
        [HideInInspector]
        internal SerializedStatemachine parent;

        [SerializeField]
        private List<SerializedAction> actions = new List<SerializedAction>();

        #endregion

        #region Properties

        /// <summary>
        /// The statemachine graph containing this state; null for a root statemachine.
        /// </summary>
        public SerializedStatemachine Parent
        {
            get {
                return parent;
            }
        }

        /// <summary>
        /// The root statemachine of the graph this state belongs to, the one owned by the
        /// controller; a root statemachine returns itself.
        /// </summary>
        public SerializedStatemachine ParentStatemachine
        {
            get {
                SerializedState state = this;
                while (state.parent) {
                    state = state.parent;
                }
                return state as SerializedStatemachine;
            }
        }

        /// <summary>
        /// The action types (usually marker interfaces) this state accepts; an action must be
        /// assignable to one of them.
        /// </summary>
        public virtual Type[] ActionTypes
        {
            get {
                return new Type[] { typeof(IAction) };
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Adds action to the end of the actions run by this state.
        /// </summary>
        /// <exception cref="ArgumentException">action is not of one of the <see cref="ActionTypes"/>.</exception>
        public void AddAction(SerializedAction action)
        {
            if (!IsOfType(action, ActionTypes)) {
                throw new ArgumentException("Action type is not allowed in state '" + name + "'.", "action");
            }
            actions.Add(action);
        }

        /// <summary>
        /// True when item is an instance of one of types.
        /// </summary>
        internal static bool IsOfType(object item, Type[] types)
        {
            for (int i = 0; i < types.Length; i++) {
                if (types[i].IsInstanceOfType(item)) {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Makes the runtime copy of this state inside parent: the actions are instantiated bound
        /// to the copy and their parameters bound to the runtime controller. The copy keeps the
        /// name, which save data refers to.
        /// </summary>
        internal virtual SerializedState InstantiateState(SerializedStatemachine parent, StatemachineController controller)
        {
            var state = Instantiate(this);
            state.name = name;
            state.parent = parent;
            state.actions = new List<SerializedAction>(actions.Count);
            var parameters = new List<AbstractParameter>();
            for (int i = 0; i < actions.Count; i++) {
                var action = (SerializedAction)actions[i].Instantiate(state);
                parameters.Clear();
                action.CollectObjectsUsingParameters(parameters);
                controller.BindParameters(parameters);
                state.actions.Add(action);
            }
            return state;
        }

        #endregion

        #region State

        internal virtual void Enter()
        {
            for (int i = 0; i < actions.Count; i++) {
                if (actions[i].Enabled) {
                    actions[i].OnStateEnter();
                }
            }
        }

        internal virtual void Exit()
        {
            for (int i = 0; i < actions.Count; i++) {
                if (actions[i].Enabled) {
                    actions[i].OnStateExit();
                }
            }
        }

        internal virtual void Update()
        {
            for (int i = 0; i < actions.Count; i++) {
                if (actions[i].Enabled) {
                    actions[i].OnStateUpdated();
                }
            }
        }

        internal virtual void FixedUpdate()
        {
            for (int i = 0; i < actions.Count; i++) {
                if (actions[i].Enabled) {
                    actions[i].OnStateFixedUpdated();
                }
            }
        }

        internal virtual void LateUpdate()
        {
            for (int i = 0; i < actions.Count; i++) {
                if (actions[i].Enabled) {
                    actions[i].OnStateLateUpdated();
                }
            }
        }

        internal virtual void OnAnimatorIK(int layer)
        {
            for (int i = 0; i < actions.Count; i++) {
                if (actions[i].Enabled) {
                    actions[i].OnAnimatorIK(layer);
                }
            }
        }

        #endregion
    }
}
