/*
 * Controller asset for the GameObject state machine: a serialized id, checked by the Guid and
 * VerifyNotNullOrEmpty attributes, starts as InvalidId (null) and is exposed through Id.
 */
using System;
using elbeRo.Attributes;
using elbeRo.Statemachine;
using elbeRo.Database;
using UnityEngine;

namespace elbeRo.GameObjectStateMachine
{
    public sealed class GameObjectController : StatemachineController, IIdAsset
    {
        #region Variables
        [Guid]
        [VerifyNotNullOrEmpty]
        [SerializeField]
        private string id = InvalidId;
        #endregion
        #region Properties
        public string Id { get { return id; } }

        public static readonly string InvalidId = null;

        /// <summary>
        /// Casts rootGraph to this namespace's StateMachine, giving null when the root graph is of
        /// another type.
        /// </summary>
        public StateMachine GameObjectStateMachine
        {
            get
            {
                return (rootGraph as StateMachine);
            }
        }

        public GameObjectController()
          : base()
        {


        }
        #endregion
    }
}
