using elbeRo;
using elbeRo.Database;
using elbeRo.Attributes;
using UnityEngine;
using System;
using PetHotel.GameLogic.Minigames.Statemachine;
using elbeRo.Statemachine;

namespace PetHotel.GameLogic.Minigames
{
    /// <summary>
    /// A container for data and asset references of a minigame.
    /// </summary>
    public sealed class MinigameSettings:StatemachineController, IIdAsset
    {
        #region Static Properties

        /// <summary>
        /// Never assigned, so it is null; new settings therefore start with a null id until one is
        /// set in the inspector.
        /// </summary>
        public static readonly string InvalidId;

        #endregion

        #region Properties

        /// <summary>
        /// Gets the image.
        /// </summary>
        public Sprite Image 
        {
            get { return image; }
        }

        /// <summary>
        /// Gets the unique identifier.
        /// </summary>
        public string Id
        {
            // Runtime lookups and stops compare minigames by this id.
            get { return id; }
        }

        /// <summary>
        /// Gets the minigame statemachine.
        /// </summary>
        public MinigameStatemachine MinigameStatemachine
        {
            // Null if the root graph is not a MinigameStatemachine.
            get { return (rootGraph as MinigameStatemachine); }
        }

        #endregion

        #region Exposed

        /// <summary>
        /// The image.
        /// </summary>
        [SerializeField]
        [Preview(typeof(Sprite))]
        private Sprite image;

        /// <summary>
        /// The unique identifier.
        /// </summary>
        [VerifyNotNullOrEmpty]
        [Guid]
        [SerializeField]
        private string id = InvalidId;

        #endregion
    }
}
