using elbeRo;
using PetHotel.GameLogic.Minigames.Statemachine;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace PetHotel.GameLogic.Minigames
{
    /// <summary>
    /// Minigame runtime component.
    /// This component manages all minigames.
    /// It keeps a list of running minigames, as multiple can be run at the same time.
    /// </summary>
    [AddComponentMenu("")]
    public sealed class MinigameRuntimeManager : AutoCreatedMonoBehaviourSingleton<MinigameRuntimeManager>
    {
        #region Fields

        /// <summary>
        /// The running minigame runtime behaviours.
        /// </summary>
        private List<MinigameRuntimeBehaviour> minigameRuntimes = new List<MinigameRuntimeBehaviour>();

        #endregion

        #region Static Props n Funcs

        /// <summary>
        /// Raised after the runtime is initialized but before the previous minigame is disabled.
        /// </summary>
        public static event System.Action<MinigameRuntime> OnMinigameStarted;
        /// <summary>
        /// Raised after the behaviour is removed from the list but before its GameObject is
        /// destroyed, so handlers can still read the runtime.
        /// </summary>
        public static event System.Action<MinigameRuntime> OnMinigameStopped;

        /// <summary>
        /// Gets the current running minigame / last started minigame.
        /// Returns null if currently no minigame is running.
        /// </summary>
        public static MinigameRuntime Current
        {
            get
            {
                // The last entry is the most recently started minigame.
                var behaviour = Instance.minigameRuntimes.LastOrDefault();

                return (behaviour != null) ? (behaviour.Runtime) : null;
            }
        }

        /// <summary>
        /// Tries to get the running minigame runtime by the specified project asset.
        /// </summary>
        /// <param name="minigame">The project asset what minigame has to have to find.</param>
        /// <param name="behaviour">Receives the minigame runtime behaviour if found.</param>
        private static bool TryGetMinigameRuntimeBehaviour(MinigameSettings minigame, out MinigameRuntimeBehaviour behaviour)
        {
            behaviour = null;
            for (int i = 0; i < Instance.minigameRuntimes.Count; i++)
            {
                var r = Instance.minigameRuntimes[i];
                // Matches by settings id, so two settings assets with the same id count as one
                // running minigame.
                if (r.Runtime.MinigameSettingsInstance.Id == minigame.Id)
                {
                    behaviour = r;
                    return true;
                }
            }
            return false;
        }
        /// <summary>
        /// Tries to get the runtime behaviour of the specified minigame runtime.
        /// </summary>
        /// <param name="minigameRuntime">The minigame runtime to search for.</param>
        /// <param name="behaviour">Receives the minigame runtime behaviour if found.</param>
        private static bool TryGetMinigameRuntimeBehaviour(MinigameRuntime minigameRuntime, out MinigameRuntimeBehaviour behaviour)
        {
            behaviour = null;
            for (int i = 0; i < Instance.minigameRuntimes.Count; i++)
            {
                var r = Instance.minigameRuntimes[i];
                if (r.Runtime == minigameRuntime)
                {
                    behaviour = r;
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Tries to get the running minigame runtime by the specified project asset.
        /// </summary>
        /// <param name="minigame">The project asset what minigame has to have to find.</param>
        /// <param name="minigameRuntime">Receives the minigame runtime to search for if found.</param>
        public static bool TryGetMinigameRuntime(MinigameSettings minigame, out MinigameRuntime minigameRuntime)
        {
            minigameRuntime = null;

            MinigameRuntimeBehaviour behaviour = null;
            if (TryGetMinigameRuntimeBehaviour(minigame, out behaviour))
            {
                if (behaviour != null)
                {
                    minigameRuntime = behaviour.Runtime;
                    // A behaviour whose runtime is null counts as not running.
                    return (minigameRuntime != null);
                }
                return false;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Starts the minigame with the specified settings. 
        /// The behaviour of the previously started minigame will get deactivated.
        /// </summary>
        /// <param name="minigame">The settings of the minigame to start.</param>
        /// <returns>The new minigame runtime or null if minigame already started.</returns>
        public static MinigameRuntime StartMinigame(MinigameSettings minigame, IMinigameTarget target)
        {
            MinigameRuntime runtime = null;

            if (minigame != null)
            {
                if (!TryGetMinigameRuntime(minigame, out runtime))
                {
                    // The GameObject is named after the settings asset and parented to the
                    // manager, so it is destroyed with the manager.
                    var go = new GameObject(minigame.name);
                    // The last entry is captured before the new behaviour is added, so it is the
                    // previously started minigame and never the new one.
                    go.transform.parent = Instance.cachedTransform;

                    //add a minigame runtime behaviour to it
                    var behaviour = go.AddComponent<MinigameRuntimeBehaviour>();

                    //get the previous minigame
                    MinigameRuntimeBehaviour last = Instance.minigameRuntimes.LastOrDefault();

                    //add the minigame to the list
                    Instance.minigameRuntimes.Add(behaviour);

                    //pass start params to the minigame
                    behaviour.Initialize(minigame, target);
                    runtime = behaviour.Runtime;

                    //raise start event
                    if (OnMinigameStarted != null)
                    {
                        // Uses the runtime created during Initialize, so Initialize must run
                        // before the event is raised.
                        OnMinigameStarted(behaviour.Runtime);
                    }

                    //deactivate the previous minigame
                    if (last)
                    {
                        // Older minigames were disabled when the previous one started.
                        last.enabled = false;
                    }
                }
                else
                {
                    // Already running: nothing new starts.
                    runtime = null;
                }
            }
            else
            {
                // Reports the error and returns null without starting anything.
                Debug.LogError("The specified minigame is null.", Instance);
            }
            return runtime;
        }

        /// <summary>
        /// Stops all minigames.
        /// </summary>
        public static void StopAllMinigames()
        {
            // Walks backwards, though the list is only cleared after the loop; destruction is
            // deferred by Unity until the end of the frame.
            var i = Instance.minigameRuntimes.Count;
            while ((--i) >= 0)
            {
                var behaviour = Instance.minigameRuntimes[i];
                // No stop events are raised and no behaviour is disabled first, unlike
                // StopMinigame.
                Object.Destroy(behaviour.cachedGameObject);
            }
            // Clears the list at once even though the objects are only destroyed later in the
            // frame.
            Instance.minigameRuntimes.Clear();
        }

        /// <summary>
        /// Stops the minigame runtime with the specified minigame settings. 
        /// (works only for top level minigames v.s. the rest)
        /// </summary>
        /// <param name="minigame">The minigame settings of the runtime to search for and stop.</param>
        public static bool StopMinigame(MinigameSettings minigame)
        {
            MinigameRuntimeBehaviour behaviour = null;

            if (minigame != null)
            {
                if (TryGetMinigameRuntimeBehaviour(minigame, out behaviour))
                {
                    // Only the first runtime with a matching id is stopped.
                    StopMinigame(behaviour);
                    return true;
                }
                else
                {
                    Debug.LogError("The specified minigame asset has no runtime behaviour.", Instance);    
                }
            }
            else
            {
                Debug.LogError("The specified minigame asset is null.", Instance);
            }

            return false;
        }

        /// <summary>
        /// Stops a minigame from its runtime behaviour.
        /// </summary>
        /// <param name="runtimeBehaviour">The runtime behaviour that represents the minigame to stop.</param>
        private static void StopMinigame(MinigameRuntimeBehaviour runtimeBehaviour)
        {
            // Disabled first so the behaviour stops updating before listeners run.
            runtimeBehaviour.enabled = false;
            Instance.minigameRuntimes.Remove(runtimeBehaviour);
            if (OnMinigameStopped != null)
            {
                OnMinigameStopped(runtimeBehaviour.Runtime);
            }
            // Unity's null check skips objects that are already destroyed.
            if (runtimeBehaviour)
            {
                Object.Destroy(runtimeBehaviour.cachedGameObject);
            }
            // After a stop the most recently started remaining minigame is re-enabled, mirroring
            // how StartMinigame disables it.
            var behaviour = Instance.minigameRuntimes.LastOrDefault();

            if (behaviour)
            {
                behaviour.enabled = true;
            }
        }

        /// <summary>
        /// Stops the minigame runtime with the specified minigame runtime. 
        /// (works only for top level minigames v.s. the rest)
        /// </summary>
        /// <param name="minigameRuntime">The minigame runtime to stop.</param>
        public static bool StopMinigame(MinigameRuntime minigameRuntime)
        {
            MinigameRuntimeBehaviour behaviour = null;
            // Matches by reference, so a runtime that was already stopped logs an error and
            // returns false.
            if (TryGetMinigameRuntimeBehaviour(minigameRuntime, out behaviour))
            {
                StopMinigame(behaviour);
                return true;
            }
            else
            {
                Debug.LogError("The specified minigame runtime has no behaviour.", Instance);
            }
            return false;
        }

        #endregion
    }
}
