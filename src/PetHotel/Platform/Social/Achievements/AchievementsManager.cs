using System;
using elbeRo.Social;
using elbeRo.Social.Achievements;
using UnityEngine;

namespace PetHotel.Platform.Social.Achievements
{
    /// <summary>
    /// Signs the player in to the platform's achievements service (Google Play Games on Android)
    /// and opens its achievements overlay. Sign-in starts by itself on load unless the player
    /// signed out.
    /// </summary>
    [AddComponentMenu("PetHotel/Platform/Achievements Manager")]
    public sealed class AchievementsManager : MonoBehaviourSingleton<AchievementsManager>, IAchievementsManager
    {
        #region Fields

        /// <summary>
        /// Cleared on sign-out (UIOptionsDialog) and set again by a successful sign-in.
        /// </summary>
        private const string LogInAutomaticallyKey = "GooglePlay.LogInAutomatically";

        [SerializeField]
        private SocialSettings settings = new SocialSettings();

        private AbstractSocialPlatformManager platformManager;

        #endregion

        #region Properties

        /// <summary>
        /// Raised when a sign-in succeeds.
        /// </summary>
        public static event Action OnAuthenticated;

        public bool IsAuthenticated
        {
            get { return platformManager != null && platformManager.IsUserAuthenticated; }
        }

        #endregion

        #region Unity Callbacks

        protected override void OnAwake()
        {
            base.OnAwake();

            if (PlayerPrefsManager.GetBool(LogInAutomaticallyKey, true))
            {
                Initialize(null);
            }
        }

        protected override void OnDestroy()
        {
            if (platformManager != null)
            {
                platformManager.Dispose();
                platformManager = null;
            }
            base.OnDestroy();
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Signs the player in; <paramref name="onDone"/> (may be null) gets whether the player is
        /// signed in afterwards.
        /// </summary>
        public void Initialize(Action<bool> onDone)
        {
            if (IsAuthenticated)
            {
                if (onDone != null)
                {
                    onDone(true);
                }
                return;
            }

            if (platformManager == null)
            {
                platformManager = new GPGSSocialPlatformManager();
            }
            platformManager.Initialize(this, settings, success =>
            {
                if (success)
                {
                    PlayerPrefsManager.SetBool(LogInAutomaticallyKey, true);
                    if (OnAuthenticated != null)
                    {
                        OnAuthenticated();
                    }
                }
                else
                {
                    Debug.Log("Achievements: sign-in failed");
                }

                if (onDone != null)
                {
                    onDone(success);
                }
            });
        }

        /// <summary>
        /// Sends achievement progress made while signed out. The game defines no achievements
        /// yet, so there is none to send.
        /// </summary>
        public void CheckPendingAchievements()
        {
            Debug.Log("Achievements: no pending achievements");
        }

        /// <summary>
        /// Reports the progress of every achievement. The game defines no achievements yet, so
        /// there is nothing to report.
        /// </summary>
        public void CheckAllAchievements()
        {
            Debug.Log("Achievements: no achievements defined");
        }

        /// <summary>
        /// Opens the platform's achievements overlay, when signed in.
        /// </summary>
        public void ShowDefaultAchievementsOverlay(bool show)
        {
            if (show && IsAuthenticated)
            {
                platformManager.ShowDefaultAchievementUI();
            }
        }

        #endregion
    }
}
