using elbeRo.Database;
using elbeRo;
using UnityEngine;

namespace PetHotel.GameLogic.Minigames
{
    /// <summary>
    /// A database containing minigame settings.
    /// </summary>
    public sealed class MinigameDatabase:AbstractDatabase<MinigameSettings>
    {
        #region Static Properties

        /// <summary>
        /// Gets the enclosure minigame.
        /// </summary>
        public static MinigameSettings EnclosureMinigame
        {
            // Resolves the database through Data each time it is read.
            get
            {
                AbstractDatabase<MinigameSettings> database = null;
                // If no database is registered it stays null and the cast then throws
                // NullReferenceException.
                Data.TryGetDatabase(out database);
                // The cast throws InvalidCastException if the registered database is not a
                // MinigameDatabase.
                return ((MinigameDatabase)database).enclosureMinigame;
            }
        }

        #endregion

        #region Exposed

        /// <summary>
        /// The enclosure minigame.
        /// </summary>
        [VerifyNotNull]
        [SerializeField]
        private MinigameSettings enclosureMinigame;

        #endregion
    }
}
