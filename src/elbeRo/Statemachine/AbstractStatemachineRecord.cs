using System;
using System.Runtime.Serialization;
using UnityEngine;

namespace elbeRo.Statemachine
{
    /// <summary>
    /// Save data of one statemachine controller: the state it was in, remembered by the state's
    /// name. Subclasses tell which controller the record belongs to.
    /// </summary>
    [DataContract]
    [Serializable]
    public abstract class AbstractStatemachineRecord
    {
        [SerializeField]
        [DataMember]
        private string stateName;

        /// <summary>
        /// A new record starts in the start state of controller's statemachine.
        /// </summary>
        protected AbstractStatemachineRecord(StatemachineController controller)
        {
            if (controller && controller.Statemachine) {
                SetState(controller.Statemachine.StartState);
            }
        }

        /// <summary>
        /// The controller whose state this record keeps.
        /// </summary>
        public abstract StatemachineController GetController();

        /// <summary>
        /// Remembers state as the current one; null clears it.
        /// </summary>
        public void SetState(SerializedState state)
        {
            stateName = state ? state.name : null;
        }

        /// <summary>
        /// False for a null record.
        /// </summary>
        public static implicit operator bool(AbstractStatemachineRecord record)
        {
            return (object)record != null;
        }
    }
}
