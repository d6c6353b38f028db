using System;
using UnityEngine;

namespace elbeRo.Statemachine
{
    /// <summary>
    /// A parameter field of an action or condition: either a constant value of its own or a
    /// reference to a named parameter of the statemachine controller.
    /// </summary>
    [Serializable]
    public abstract class AbstractParameter
    {
        [SerializeField]
        private StatemachineParameter parameter;

        /// <summary>
        /// The referenced controller parameter, or null when the constant value is used. In a
        /// runtime graph it is the runtime controller's parameter of the same name.
        /// </summary>
        public StatemachineParameter Parameter
        {
            get {
                return parameter;
            }

            set {
                parameter = value;
            }
        }

        /// <summary>
        /// Points a reference at the parameter of the same name in controller, so that reads and
        /// writes reach the runtime copy instead of the asset. Constant values stay as they are.
        /// </summary>
        /// <exception cref="InvalidOperationException">controller has no parameter of that name.</exception>
        internal void Bind(StatemachineController controller)
        {
            if (parameter) {
                var bound = controller.GetParameter(parameter.name);
                if (!bound) {
                    throw new InvalidOperationException("Statemachine parameter '" + parameter.name + "' is missing in controller '" + controller.name + "'.");
                }
                parameter = bound;
            }
        }
    }

    /// <summary>
    /// A parameter field holding a value of type T, read and written through <see cref="Value"/>.
    /// </summary>
    [Serializable]
    public abstract class AbstractParameter<T> : AbstractParameter
    {
        [SerializeField]
        protected T value;

        /// <summary>
        /// The referenced parameter's value when a reference is set, else the constant value.
        /// </summary>
        public T Value
        {
            get {
                return Parameter ? GetValue(Parameter) : value;
            }

            set {
                if (Parameter) {
                    SetValue(Parameter, value);
                } else {
                    this.value = value;
                }
            }
        }

        protected abstract T GetValue(StatemachineParameter parameter);

        protected abstract void SetValue(StatemachineParameter parameter, T value);
    }
}
