using System;
using System.Collections.Generic;

using elbeRo.Social.Achievements;

using UnityEngine;

namespace elbeRo.Social
{
    /// <summary>
    /// Game services (Amazon Adm) manager
    /// </summary>
    /// <seealso cref="AbstractSocialPlatformManager" />
    /// <seealso cref="System.IDisposable" />
    /// <remarks>Abstract GameCircle networking.</remarks>
    public class GameServicesManager : AbstractSocialPlatformManager, IDisposable
    {
        #region Fields
        /// <summary>
        /// Current game services settings
        /// </summary>
        private GameServicesSettings currentSettings;

        private Coroutine authenticationCoroutine;

        /// <summary>
        /// Callbacks for reporting scores
        /// </summary>
        private Dictionary<string, Action<bool>> pendingScoreReports = new Dictionary<string, Action<bool>>();

        /// <summary>
        /// Callbacks for reporting achievements unlockings
        /// </summary>
        private Dictionary<string, AchievementReportCallback> pendingAchievementUnlockReports = new Dictionary<string, AchievementReportCallback>();

        /// <summary>
        /// Callbacks for reporting achievements progresses
        /// </summary>
        private Dictionary<string, AchievementReportCallback> pendingAchievementIncrementReports = new Dictionary<string, AchievementReportCallback>();

        /// <summary>
        /// Reporter callback.
        /// </summary>
        /// <remarks>Using symmetrical for all achievement reports</remarks>
        private struct AchievementReportCallback
        {
            /// <summary>
            /// Gets or sets a value indicating whether this
            /// <see cref="AchievementReportCallback"></see>
            /// has notify option.
            /// </summary>
            /// <value><c>true</c> if notify; otherwise, <c>false</c>.</value>
            public bool Notify { get; set; }

            /// <summary>
            /// Gets or sets the achievement Id.
            /// </summary>
            /// <value>The achievement Id.</value>
            public string AchievementId { get; set; }

            /// <summary>
            /// Gets or sets the progress.
            /// </summary>
            /// <value>The progress.</value>
            public float Progress { get; set; }

            /// <summary>
            /// Gets or sets the on completed callback.
            /// </summary>
            /// <value>The on completed.</value>
            public Action<bool, string, float, bool> OnCompleted { get; set; }
        }
        #endregion

        #region Public methods

        #region Implemented abstract members

        /// <summary>
        /// Gets a value indicating whether user has been authenticated.
        /// </summary>
        /// <value><c>true</c> if this instance is user authenticated; otherwise, <c>false</c>.</value>
        public override bool IsUserAuthenticated
        {
            get { return base.IsUserAuthenticated; }
        }

        /// <summary>
        /// This platform always reports that it has its own completion banner, whatever the
        /// settings say.
        /// </summary>
        public override bool HasDefaultAchievementsBanner {
          get { return true; }
        }

        /// <summary>
        /// Initializes the current platform.
        /// </summary>
        /// <param name="manager">Achievements manager.</param>
        /// <param name="settings">Settings.</param>
        /// <param name="onSuccess">"On success" callback - returns false if initialization has failed, 
        /// returns true if it's success.</param>
        public override void Initialize(IAchievementsManager manager, SocialSettings settings, Action<bool> onSuccess) {
          this.Initialize(manager, settings);
          // This is a direct cast, so settings of any other SocialSettings type throws
          // InvalidCastException. It must come before the next line reads the popup flag.
          this.currentSettings = (GameServicesSettings)settings;
          ShowDefaultAchievementPopup = this.currentSettings.showDefaultAchievementsPopup;

          // Authentication starts only when no user is signed in yet. Otherwise the state is
          // marked Authenticated without calling onSuccess.
          if (!IsUserAuthenticated) {
            Authenticate(onSuccess);
          }
          else {
            this.authenticationState = State.Authenticated;
          }
        }

        /// <summary>
        /// Releases unmanaged and - optionally - managed resources.
        /// </summary>
        public override void Dispose()
        {
            base.Dispose();
        }

        /// <summary>
        /// Shows default achievements UI.
        /// </summary>
        public override void ShowDefaultAchievementUI()
        {
        }

        /// <summary>
        /// Shows default leaderboards UI.
        /// </summary>
        public override void ShowDefaultLeaderboardUI()
        {
        }

        /// <summary>
        /// Reports the score.
        /// </summary>
        /// <param name="score">Score.</param>
        /// <param name="leaderboardID">Leaderboard id.</param>
        /// <param name="onSuccess">Completion callback.</param>
        public override void ReportScore(long score, string leaderboardID, Action<bool> onSuccess = null) {
          // Scores are only queued for an authenticated user. The callback waits in
          // pendingScoreReports under the leaderboard id.
          if (IsUserAuthenticated) {
            // The key is the leaderboard id, so a second report to the same board replaces the
            // earlier callback. Only the latest caller is then kept.
            pendingScoreReports[leaderboardID] = onSuccess;
          }
          else {
            // An unauthenticated report fails at once with false. A null callback is allowed and
            // simply skipped.
            if (onSuccess != null) {
              onSuccess(false);
            }
          }
        }

        public override void ReportAchievementProgress(string achievementId, float progressCompleted, bool notify,
            Action<bool, string, float, bool> onReported) {
        }

        /// <summary>
        /// Resets user achievements.
        /// </summary>
        public override void ResetAchievements()
        {
            // This defers entirely to the base reset, so this platform adds no behaviour of its
            // own here.
            base.ResetAchievements();
        }

        #endregion
        #endregion
    }
}
