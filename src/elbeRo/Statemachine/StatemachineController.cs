using System;
using System.Collections.Generic;
using UnityEngine;

namespace elbeRo.Statemachine
{
    /// <summary>
    /// An asset owning a root statemachine graph and the named parameters its actions and
    /// conditions share. A <see cref="StatemachineRuntime"/> runs an instantiated copy of it.
    /// </summary>
    public class StatemachineController : ScriptableObject
    {
        #region Variables

        [SerializeField]
        protected SerializedStatemachine rootGraph;

        [SerializeField]
        private List<StatemachineParameter> parameters = new List<StatemachineParameter>();

        [NonSerialized]
        private StatemachineRuntime runtime;

        #endregion

        #region Properties

        /// <summary>
        /// The runtime running this controller; null unless this is a runtime copy.
        /// </summary>
        public StatemachineRuntime Runtime
        {
            get {
                return runtime;
            }

            internal set {
                runtime = value;
            }
        }

        /// <summary>
        /// The root statemachine graph. Setting it makes this controller its owner.
        /// </summary>
        public SerializedStatemachine Statemachine
        {
            get {
                return rootGraph;
            }

            set {
                rootGraph = value;
                if (value) {
                    value.Controller = this;
                }
            }
        }

        #endregion

        #region Methods

        protected virtual void OnEnable()
        {
            // Serialized assets may load with a null list.
            if (parameters == null) {
                parameters = new List<StatemachineParameter>();
            }
        }

        /// <summary>
        /// Adds parameter; its name is how actions and conditions refer to it.
        /// </summary>
        public void AddParameter(StatemachineParameter parameter)
        {
            parameters.Add(parameter);
        }

        /// <summary>
        /// The parameter named parameterName (ordinal, case-sensitive), or null.
        /// </summary>
        public StatemachineParameter GetParameter(string parameterName)
        {
            for (int i = 0; i < parameters.Count; i++) {
                if (parameters[i] && parameters[i].name == parameterName) {
                    return parameters[i];
                }
            }
            return null;
        }

        /// <summary>
        /// Sets the object value of the parameter named parameterName. A controller without such
        /// a parameter has no action that could read it, so the call is then ignored.
        /// </summary>
        public void SetObject(string parameterName, UnityEngine.Object value)
        {
            var parameter = GetParameter(parameterName);
            if (parameter) {
                parameter.ObjectValue = value;
            }
        }

        /// <summary>
        /// Points every parameter reference in list at this controller's parameter of the same
        /// name.
        /// </summary>
        internal void BindParameters(IList<AbstractParameter> list)
        {
            for (int i = 0; i < list.Count; i++) {
                list[i].Bind(this);
            }
        }

        /// <summary>
        /// Turns this fresh copy of a controller into a runtime copy: its parameters and its graph
        /// become copies of their own, so the runtime never changes the assets.
        /// </summary>
        internal void InstantiateRuntimeGraph()
        {
            var copies = new List<StatemachineParameter>(parameters.Count);
            for (int i = 0; i < parameters.Count; i++) {
                var parameter = Instantiate(parameters[i]);
                parameter.name = parameters[i].name;
                copies.Add(parameter);
            }
            parameters = copies;
            if (rootGraph) {
                rootGraph = (SerializedStatemachine)rootGraph.InstantiateState(null, this);
            }
        }

        #endregion
    }
}
