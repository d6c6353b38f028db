/*
 * Sets up Google Play Games: Initialize runs the base setup, activates PlayGamesPlatform, which is
 * reached by name through reflection, and then authenticates unless the base class already reports
 * an authenticated user.
 */
using System;
using elbeRo.Social.Achievements;
using UnityEngine;

namespace elbeRo.Social
{
    /// <summary>
    /// Google play game networking handler.
    /// </summary>
    public class GPGSSocialPlatformManager : AbstractSocialPlatformManager
    {
        #region Construct

        public GPGSSocialPlatformManager() { }

        #endregion

        private static Type GetPlayGamesPlatformType() {
            return Type.GetType("GooglePlayGames.PlayGamesPlatform,Assembly-CSharp");
        }

        #region Public methods
        /// <summary>
        /// Initializes the current platform.
        /// </summary>
        /// <param name="manager">Achievements manager.</param>
        /// <param name="settings">Settings.</param>
        /// <param name="onSuccess">"On success" callback.</param>
        public override void Initialize(IAchievementsManager manager, SocialSettings settings, Action<bool> onSuccess)
        {
            Initialize(manager, settings);
            Debug.Log("GPGS: initialize");
            
            var playGames = GetPlayGamesPlatformType();
            if (playGames != null)
            {
                // InvokeMethod with Static calls the public static Activate with no arguments;
                // this is skipped when the type is not loaded.
                playGames.InvokeMember("Activate",
                    System.Reflection.BindingFlags.InvokeMethod | System.Reflection.BindingFlags.Static |
                    System.Reflection.BindingFlags.Public, null, null, null);
            }

            // When already authenticated, the state is set directly and onSuccess is not called.
            if (!IsUserAuthenticated)
            {
                Authenticate(onSuccess);
            }
            else
            {
                this.authenticationState = State.Authenticated;
            }
        }

        /// <summary>
        /// Left empty, so resetting achievements does nothing on this platform.
        /// </summary>
        public override void ResetAchievements()
        {
        }
        #endregion
    }
}
