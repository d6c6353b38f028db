// Stand-in for UnityEngine.Social and UnityEngine.SocialPlatforms (with .Impl and .GameCenter): the platform's
// sign-in is refused, so the user is never authenticated and every report, reset and UI request fails.
using System;
using UnityEngine.SocialPlatforms;
using UnityEngine.SocialPlatforms.Impl;

namespace UnityEngine
{
	/// <summary>
	/// The active social platform.
	/// </summary>
	public static class Social
	{
		static readonly LocalUser user = new LocalUser();

		public static ILocalUser localUser
		{
			get { return user; }
		}

		/// <summary>
		/// Refused: the callback gets false.
		/// </summary>
		public static void ReportProgress(string achievementID, double progress, Action<bool> callback)
		{
			Debug.Log("Social.ReportProgress refused: not authenticated");
			callback?.Invoke(false);
		}

		/// <summary>
		/// Refused: the callback gets false.
		/// </summary>
		public static void ReportScore(long score, string board, Action<bool> callback)
		{
			Debug.Log("Social.ReportScore refused: not authenticated");
			callback?.Invoke(false);
		}

		public static void ShowAchievementsUI()
		{
			Debug.Log("Social.ShowAchievementsUI refused: not authenticated");
		}

		public static void ShowLeaderboardUI()
		{
			Debug.Log("Social.ShowLeaderboardUI refused: not authenticated");
		}
	}
}

namespace UnityEngine.SocialPlatforms
{
	/// <summary>
	/// The user signed in on the device.
	/// </summary>
	public interface ILocalUser
	{
		bool authenticated { get; }

		void Authenticate(Action<bool> callback);
	}
}

namespace UnityEngine.SocialPlatforms.Impl
{
	/// <summary>
	/// The local user; sign-in is refused.
	/// </summary>
	public class LocalUser : ILocalUser
	{
		public bool authenticated
		{
			get { return false; }
		}

		/// <summary>
		/// Refused: the callback gets false.
		/// </summary>
		public void Authenticate(Action<bool> callback)
		{
			Debug.Log("Social.localUser.Authenticate refused");
			callback?.Invoke(false);
		}
	}
}

namespace UnityEngine.SocialPlatforms.GameCenter
{
	/// <summary>
	/// Apple Game Center; unavailable here.
	/// </summary>
	public class GameCenterPlatform
	{
		/// <summary>
		/// Refused: the callback gets false.
		/// </summary>
		public static void ResetAllAchievements(Action<bool> callback)
		{
			Debug.Log("GameCenterPlatform.ResetAllAchievements refused");
			callback?.Invoke(false);
		}

		/// <summary>
		/// Whether Game Center shows its banner on achievement completion; only logged.
		/// </summary>
		public static void ShowDefaultAchievementCompletionBanner(bool value)
		{
			Debug.Log("GameCenterPlatform.ShowDefaultAchievementCompletionBanner " + value);
		}
	}
}
