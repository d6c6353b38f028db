using System.Collections.Generic;
using elbeRo.Graphs;
using UnityEngine;

namespace elbeRo.Statemachine
{
    /// <summary>
    /// A statemachine graph: states, transitions between them and a start state. It is a state
    /// itself, so it can be nested in another graph; entering it enters its start state. The root
    /// statemachine of a <see cref="StatemachineController"/> knows its controller.
    /// </summary>
    public class SerializedStatemachine : SerializedState
    {
        #region Variables

        [SerializeField]
        [HideInInspector]
        private StatemachineController controller;

        [SerializeField]
        private List<SerializedState> states = new List<SerializedState>();

        [SerializeField]
        private List<SerializedTransition> transitions = new List<SerializedTransition>();

        [SerializeField]
        private SerializedState startState;

        /// <summary>
        /// The state the running graph is in; null while the graph is not entered.
        /// </summary>
        private SerializedState currentState;

        #endregion

        #region Properties

        /// <summary>
        /// The controller owning the root statemachine of this graph; in a runtime graph, the
        /// runtime copy of the controller.
        /// </summary>
        public StatemachineController Controller
        {
            get {
                var root = ParentStatemachine;
                return root ? root.controller : null;
            }

            internal set {
                controller = value;
            }
        }

        /// <summary>
        /// The state entered when the graph is entered; it must be one of the graph's states.
        /// </summary>
        public SerializedState StartState
        {
            get {
                return startState;
            }

            set {
                startState = value;
            }
        }

        #endregion

        #region Graph

        /// <summary>
        /// Adds state to this graph and makes the graph its parent.
        /// </summary>
        public void AddState(SerializedState state)
        {
            state.parent = this;
            states.Add(state);
        }

        /// <summary>
        /// Adds transition from source to destination to this graph; a null source makes it a
        /// transition from any state.
        /// </summary>
        public void AddTransition(SerializedTransition transition, SerializedState source, SerializedState destination)
        {
            transition.Source = source;
            transition.Destination = destination;
            transitions.Add(transition);
        }

        /// <summary>
        /// Adds every transition leaving node to results; transitions from any state are not
        /// included.
        /// </summary>
        public void GetTransitionsFromNode(IList<ITransition> results, INode node)
        {
            for (int i = 0; i < transitions.Count; i++) {
                var source = transitions[i].Source;
                if (source && (INode)source == node) {
                    results.Add(transitions[i]);
                }
            }
        }

        /// <summary>
        /// Adds every transition leading to node to results.
        /// </summary>
        public void GetTransitionsToNode(IList<ITransition> results, INode node)
        {
            for (int i = 0; i < transitions.Count; i++) {
                var destination = transitions[i].Destination;
                if (destination && (INode)destination == node) {
                    results.Add(transitions[i]);
                }
            }
        }

        /// <summary>
        /// Copies the graph: its own actions, every state and every transition, with transitions
        /// and the start state pointing at the copied states.
        /// </summary>
        internal override SerializedState InstantiateState(SerializedStatemachine parent, StatemachineController controller)
        {
            var graph = (SerializedStatemachine)base.InstantiateState(parent, controller);
            graph.controller = controller;
            graph.states = new List<SerializedState>(states.Count);
            var copies = new Dictionary<SerializedState, SerializedState>();
            for (int i = 0; i < states.Count; i++) {
                var state = states[i].InstantiateState(graph, controller);
                copies.Add(states[i], state);
                graph.states.Add(state);
            }
            graph.startState = startState ? copies[startState] : null;
            graph.transitions = new List<SerializedTransition>(transitions.Count);
            for (int i = 0; i < transitions.Count; i++) {
                graph.transitions.Add(transitions[i].InstantiateTransition(copies, controller));
            }
            return graph;
        }

        #endregion

        #region State

        /// <summary>
        /// Exits the current state, if any, and enters state (nothing when state is null).
        /// </summary>
        internal void ChangeState(SerializedState state)
        {
            if (currentState) {
                currentState.Exit();
            }
            currentState = state;
            if (state) {
                state.Enter();
            }
        }

        internal override void Enter()
        {
            base.Enter();
            ChangeState(startState);
        }

        internal override void Exit()
        {
            ChangeState(null);
            base.Exit();
        }

        /// <summary>
        /// Updates the graph's own actions and the current state, then takes the first transition
        /// that leaves the current state (or any state) and whose conditions all validate.
        /// </summary>
        internal override void Update()
        {
            base.Update();
            if (!currentState) {
                return;
            }
            currentState.Update();
            for (int i = 0; i < transitions.Count; i++) {
                var transition = transitions[i];
                var source = transition.Source;
                if ((source ? source == currentState : transition.Destination != currentState) && transition.Validate()) {
                    ChangeState(transition.Destination);
                    return;
                }
            }
        }

        internal override void FixedUpdate()
        {
            base.FixedUpdate();
            if (currentState) {
                currentState.FixedUpdate();
            }
        }

        internal override void LateUpdate()
        {
            base.LateUpdate();
            if (currentState) {
                currentState.LateUpdate();
            }
        }

        internal override void OnAnimatorIK(int layer)
        {
            base.OnAnimatorIK(layer);
            if (currentState) {
                currentState.OnAnimatorIK(layer);
            }
        }

        #endregion
    }
}
