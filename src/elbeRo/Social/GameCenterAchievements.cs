using System;
using elbeRo.Social.Achievements;
using UnityEngine;
using UnityEngine.SocialPlatforms;
using UnityEngine.SocialPlatforms.Impl;
using UnityEngine.SocialPlatforms.GameCenter;

namespace elbeRo.Social {
  /// <summary>
  /// GameCenter Settings
  /// </summary>
  [Serializable]
  public class GameCenterSettings : SocialSettings {
    /// <summary>
    /// If iOS/GC version not supports default achievements banner - this field contains
    /// the list of versions which will replace the entire banner.
    /// </summary>
    /// <value>The show replacement achievement banner for ios versions.</value>
    public float[] ShowReplacementAchievementBannerForIosVersions;
  }
}

namespace elbeRo.Social {
  /// <summary>
  /// Game Center <c>IChallenge</c> implementation for awarding.
  /// </summary>
  /// <seealso cref="IChallenge" />
  /// <seealso cref="IPoolObject" />
  public class AchievementChallenge : IChallenge, IPoolObject {
    #region Construct

    /// <summary>
    /// Initializes a new instance of the <see cref="AchievementChallenge"/> class.
    /// </summary>
    public AchievementChallenge() { }

    #endregion

    #region IChallenge implementation

    /// <summary>
    /// Gets current achievement id.
    /// </summary>
    /// <value>The achievement Id.</value>
    public string AchievementId { get; set; }

    public void OnReturnedToPool() {
      AchievementId = null;
    }

    #endregion
  }

  public class LeaderboardChallenge : IChallenge, IPoolObject {
    #region Construct

    /// <summary>
    /// Initializes a new instance of the <see cref="LeaderboardChallenge"/> class.
    /// </summary>
    public LeaderboardChallenge() { }

    #endregion

    #region IChallenge implementation

    /// <summary>
    /// Gets current leaderboard Id.
    /// </summary>
    /// <value>The leaderboard Id.</value>
    public string LeaderboardId { get; set; }

    /// <summary>
    /// Gets the score.
    /// </summary>
    /// <value>The score.</value>
    public int Score { get; set; }

    public void OnReturnedToPool() {
      Score = 0;
      LeaderboardId = null;
    }
    #endregion
  }
}


namespace elbeRo.Social {
  /// <summary>
  /// GameCenter Achievements wrapper.
  /// Abstracts using of basic Unity functions.
  /// </summary>
  public class GameCenterAchievements : AbstractSocialPlatformManager {
    #region Fields

    /// <summary>
    /// GameCenter player delegates.
    /// </summary>
    private Delegate playerDelegates;

    #endregion

    #region Construct

    /// <summary>
    /// Initializes a new instance of the <see cref="GameCenterAchievements"/> class.
    /// </summary>
    public GameCenterAchievements() { }
    #endregion

    #region Implemented abstract members

    public override bool HasDefaultAchievementsBanner {
      get { return ELBEROTools.iOSVersion >= 5f; }
    }

    /// <summary>
    /// Gets value indicates that user is authorized.
    /// </summary>
    /// <value><c>true</c> if this instance is user authenticated; otherwise, <c>false</c>.</value>
    public override bool IsUserAuthenticated {
      get { return base.IsUserAuthenticated; }
    }

    #region Public methods

    /// <summary>
    /// Initializes the current platform.
    /// </summary>
    /// <param name="manager">Achievements manager.</param>
    /// <param name="settings">Settings.</param>
    /// <param name="onSuccess">"On success" callback.</param>
    public override void Initialize(IAchievementsManager manager, SocialSettings settings, Action<bool> onSuccess) {
      this.Initialize(manager, settings);
      EnableDefaultAchievementsBanner(settings.showDefaultAchievementsPopup);
      
      if (!IsUserAuthenticated) {
        this.Authenticate(onSuccess);
      }
      else {
        this.authenticationState = State.Authenticated;
      }
    }

    /// <summary>
    /// Resets the achievements.
    /// </summary>
    public override void ResetAchievements() {
#if !UNITY_EDITOR
      GameCenterPlatform.ResetAllAchievements(ResetAchievementsHandler);
#endif
    }

    public override void ReportAchievementProgress(string achievementId, float progressCompleted, bool notify,
        Action<bool, string, float, bool> onReported) {
      base.ReportAchievementProgress(achievementId, progressCompleted, notify, onReported);
    }

    public override void ReportScore(long score, string leaderboardID, Action<bool> onReported = null) {
      base.ReportScore(score, leaderboardID, onReported);
    }

    public override void ShowDefaultAchievementUI() {
      base.ShowDefaultAchievementUI();
    }

    public override void ShowDefaultLeaderboardUI() {
      base.ShowDefaultLeaderboardUI();
    }

    public override void ShowDefaultChallengesUI() {
      base.ShowDefaultChallengesUI();
    }

    public override void Dispose() {
      base.Dispose();
    }
    #endregion

    protected override void EnableDefaultAchievementsBanner(bool enable) {
      GameCenterPlatform.ShowDefaultAchievementCompletionBanner(enable);
    }

    #endregion
  }
}
