using System;
using UnityEngine;

namespace elbeRo.Statemachine
{
    /// <summary>
    /// Runs a statemachine: works on a runtime copy of the controller, enters the start state on
    /// <see cref="Start"/>, forwards the frame calls to the current state's actions, takes
    /// transitions after each update and exits on <see cref="Dispose"/>.
    /// </summary>
    public class StatemachineRuntime : IDisposable
    {
        #region Variables

        private readonly StatemachineController controller;

        private bool running;

        #endregion

        #region Constructors

        /// <summary>
        /// Makes the runtime copy of controller (graph and parameters included); the asset itself
        /// is never changed.
        /// </summary>
        public StatemachineRuntime(StatemachineController controller)
        {
            if (!controller) {
                throw new ArgumentNullException("controller");
            }
            this.controller = UnityEngine.Object.Instantiate(controller);
            this.controller.name = controller.name;
            this.controller.Runtime = this;
            this.controller.InstantiateRuntimeGraph();
        }

        #endregion

        #region Properties

        /// <summary>
        /// The runtime copy of the controller.
        /// </summary>
        public StatemachineController Controller
        {
            get {
                return controller;
            }
        }

        /// <summary>
        /// The runtime copy of the root statemachine.
        /// </summary>
        public SerializedStatemachine Statemachine
        {
            get {
                return controller.Statemachine;
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Enters the root statemachine and with it its start state. Does nothing when already
        /// running.
        /// </summary>
        public void Start()
        {
            if (!running && Statemachine) {
                running = true;
                Statemachine.Enter();
            }
        }

        /// <summary>
        /// Exits the current state of the graph containing state and enters state.
        /// </summary>
        /// <exception cref="ArgumentException">state is not a state of this runtime's graph.</exception>
        public void SetState(SerializedState state)
        {
            if (!state || !state.Parent || state.ParentStatemachine != Statemachine) {
                throw new ArgumentException("The state is not part of this runtime's statemachine.", "state");
            }
            state.Parent.ChangeState(state);
        }

        public void Update()
        {
            if (running) {
                Statemachine.Update();
            }
        }

        public void FixedUpdate()
        {
            if (running) {
                Statemachine.FixedUpdate();
            }
        }

        public void LateUpdate()
        {
            if (running) {
                Statemachine.LateUpdate();
            }
        }

        public void OnAnimatorIK(int layer)
        {
            if (running) {
                Statemachine.OnAnimatorIK(layer);
            }
        }

        /// <summary>
        /// Exits the current state and the root statemachine; the runtime stays stopped.
        /// </summary>
        public void Dispose()
        {
            if (running) {
                running = false;
                Statemachine.Exit();
            }
        }

        /// <summary>
        /// False for a null runtime, so a runtime can be tested like an engine object.
        /// </summary>
        public static implicit operator bool(StatemachineRuntime runtime)
        {
            return (object)runtime != null;
        }

        #endregion
    }
}
