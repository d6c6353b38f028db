using UnityEngine;

namespace PetHotel.GameLogic.Minigames
{
    /// <summary>
    /// Component that holds one minigame runtime and drives it every frame while enabled.
    /// The MinigameRuntimeManager adds it and disables it while a newer minigame runs.
    /// </summary>
    [AddComponentMenu("")]
    public sealed class MinigameRuntimeBehaviour : CachedMonoBehaviour
    {
        #region Fields

        /// <summary>
        /// The runtime; null until Initialize.
        /// </summary>
        private MinigameRuntime runtime;

        #endregion

        #region Properties

        /// <summary>
        /// Gets the minigame runtime.
        /// </summary>
        public MinigameRuntime Runtime
        {
            get { return runtime; }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Creates the runtime of the minigame for the target and starts it.
        /// </summary>
        /// <param name="settings">The settings of the minigame.</param>
        /// <param name="target">What the minigame is played on.</param>
        public void Initialize(MinigameSettings settings, IMinigameTarget target)
        {
            runtime = new MinigameRuntime(settings, target);
            runtime.Start();
        }

        private void OnDestroy()
        {
            if (!IsApplicationShuttingDown && runtime != null)
            {
                runtime.Dispose();
            }
        }

        private void Update()
        {
            if (runtime != null)
            {
                runtime.Update();
            }
        }

        private void FixedUpdate()
        {
            if (runtime != null)
            {
                runtime.FixedUpdate();
            }
        }

        private void LateUpdate()
        {
            if (runtime != null)
            {
                runtime.LateUpdate();
            }
        }

        #endregion
    }
}
