using elbeRo.Statemachine;

namespace PetHotel.GameLogic.Minigames
{
    /// <summary>
    /// Runs one minigame: a runtime copy of the settings' statemachine, played on a target.
    /// </summary>
    public sealed class MinigameRuntime : StatemachineRuntime
    {
        #region Fields

        /// <summary>
        /// What the minigame is played on.
        /// </summary>
        private readonly IMinigameTarget target;

        #endregion

        #region Constructors

        /// <summary>
        /// Creates the runtime of the given minigame settings for the given target.
        /// </summary>
        public MinigameRuntime(MinigameSettings settings, IMinigameTarget target)
            : base(settings)
        {
            this.target = target;
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets the runtime copy of the minigame settings.
        /// </summary>
        public MinigameSettings MinigameSettingsInstance
        {
            get { return Controller as MinigameSettings; }
        }

        /// <summary>
        /// Gets what the minigame is played on; the actions read it through their Runtime.
        /// </summary>
        public IMinigameTarget Target
        {
            get { return target; }
        }

        #endregion
    }
}
