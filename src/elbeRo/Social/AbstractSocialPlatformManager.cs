using System;
using elbeRo.Social.Achievements;
using UnityEngine;

namespace elbeRo.Social
{
	/// <summary>
	/// Common part of the social platforms (Game Center, Google Play Games, game services):
	/// authentication of the local user through the engine's social API, achievement and score
	/// reports and the platform's default user interfaces.
	/// </summary>
	public abstract class AbstractSocialPlatformManager : IDisposable
	{
		#region Nested types

		/// <summary>
		/// The authentication state of the local user.
		/// </summary>
		public enum State
		{
			NotAuthenticated,
			Authenticating,
			Authenticated,
			Failed
		}

		#endregion

		#region Fields

		/// <summary>
		/// The authentication state.
		/// </summary>
		protected State authenticationState = State.NotAuthenticated;

		#endregion

		#region Properties

		/// <summary>
		/// Gets whether the platform reports the local user as signed in.
		/// </summary>
		public virtual bool IsUserAuthenticated
		{
			get { return UnityEngine.Social.localUser.authenticated; }
		}

		/// <summary>
		/// Gets whether the platform shows its own banner when an achievement is completed.
		/// </summary>
		public virtual bool HasDefaultAchievementsBanner
		{
			get { return false; }
		}

		/// <summary>
		/// Gets or sets whether the platform's popup is shown for completed achievements.
		/// </summary>
		public bool ShowDefaultAchievementPopup { get; set; }

		#endregion

		#region Methods

		/// <summary>
		/// Initializes the platform and authenticates the local user; onSuccess tells whether
		/// that worked.
		/// </summary>
		public abstract void Initialize(IAchievementsManager manager, SocialSettings settings, Action<bool> onSuccess);

		/// <summary>
		/// Takes the popup setting; called first by every platform.
		/// </summary>
		protected void Initialize(IAchievementsManager manager, SocialSettings settings)
		{
			this.ShowDefaultAchievementPopup = settings.showDefaultAchievementsPopup;
		}

		/// <summary>
		/// Authenticates the local user and calls onSuccess with the result.
		/// </summary>
		protected void Authenticate(Action<bool> onSuccess)
		{
			this.authenticationState = State.Authenticating;
			UnityEngine.Social.localUser.Authenticate(success =>
				{
					this.authenticationState = success ? State.Authenticated : State.Failed;
					if (onSuccess != null)
					{
						onSuccess(success);
					}
				});
		}

		/// <summary>
		/// Resets the achievements of the local user; the common social API has no reset, so
		/// platforms that can reset override this.
		/// </summary>
		public virtual void ResetAchievements()
		{
		}

		/// <summary>
		/// Reports achievement progress (0-100). onReported gets success, id, progress and notify;
		/// without a signed in user the report fails at once.
		/// </summary>
		public virtual void ReportAchievementProgress(string id, float progress, bool notify,
			Action<bool, string, float, bool> onReported)
		{
			if (!this.IsUserAuthenticated)
			{
				if (onReported != null)
				{
					onReported(false, id, progress, notify);
				}
				return;
			}

			UnityEngine.Social.ReportProgress(id, progress, success =>
				{
					if (onReported != null)
					{
						onReported(success, id, progress, notify);
					}
				});
		}

		/// <summary>
		/// Reports a score to a leaderboard; without a signed in user the report fails at once.
		/// </summary>
		public virtual void ReportScore(long score, string leaderboardId, Action<bool> onReported = null)
		{
			if (!this.IsUserAuthenticated)
			{
				if (onReported != null)
				{
					onReported(false);
				}
				return;
			}

			UnityEngine.Social.ReportScore(score, leaderboardId, success =>
				{
					if (onReported != null)
					{
						onReported(success);
					}
				});
		}

		/// <summary>
		/// Shows the platform's achievements screen to a signed in user.
		/// </summary>
		public virtual void ShowDefaultAchievementUI()
		{
			if (this.IsUserAuthenticated)
			{
				UnityEngine.Social.ShowAchievementsUI();
			}
		}

		/// <summary>
		/// Shows the platform's leaderboards screen to a signed in user.
		/// </summary>
		public virtual void ShowDefaultLeaderboardUI()
		{
			if (this.IsUserAuthenticated)
			{
				UnityEngine.Social.ShowLeaderboardUI();
			}
		}

		/// <summary>
		/// Shows the platform's challenges screen; the common social API has none, so platforms
		/// that have one override this.
		/// </summary>
		public virtual void ShowDefaultChallengesUI()
		{
		}

		/// <summary>
		/// Forgets the authentication.
		/// </summary>
		public virtual void Dispose()
		{
			this.authenticationState = State.NotAuthenticated;
		}

		/// <summary>
		/// Switches the platform's completion banner; the base only records the choice.
		/// </summary>
		protected virtual void EnableDefaultAchievementsBanner(bool enable)
		{
			this.ShowDefaultAchievementPopup = enable;
		}

		/// <summary>
		/// Logs the result of a platform reset of the achievements.
		/// </summary>
		protected void ResetAchievementsHandler(bool success)
		{
			Debug.Log("Social: reset achievements " + (success ? "succeeded" : "failed"));
		}

		#endregion
	}
}
