/*
 * Checks three social-platform managers against a host that refuses sign-in, and checks that the
 * Game Center manager forwards achievement reports and resets. Each platform and its settings are
 * created by reflection from the test data. A handler added in the constructor collects every
 * engine log message into a list, so the assertions can look for exact lines. Dispose removes that
 * handler before the base class resets the host.
 */
using System;
using System.Collections.Generic;
using elbeRo.Social;
using UnityEngine;
using Xunit;

namespace Tests.Platform
{
	public class AchievementPlatformTests : EngineTest
	{
		/// <summary>
		/// Log messages without their type or stack trace, in the order they were logged.
		/// </summary>
		readonly List<string> log = new List<string>();

		public AchievementPlatformTests()
		{
			Application.logMessageReceived += OnLog;
		}

		void OnLog(string message, string stackTrace, LogType type)
		{
			log.Add(message);
		}

		public override void Dispose()
		{
			Application.logMessageReceived -= OnLog;
			base.Dispose();
		}

		[Theory]
		[InlineData(typeof(GPGSSocialPlatformManager), typeof(SocialSettings), "Google Play Games: activate")]
		[InlineData(typeof(GameServicesManager), typeof(GameServicesSettings), "Social.localUser.Authenticate refused")]
		[InlineData(typeof(GameCenterAchievements), typeof(GameCenterSettings), "GameCenterPlatform.ShowDefaultAchievementCompletionBanner True")]
		public void RefusedSignInFailsInitializeAndReports(Type platformType, Type settingsType, string platformLog)
		{
			var platform = (AbstractSocialPlatformManager)Activator.CreateInstance(platformType);
			// The settings object is cast to SocialSettings, so each settings type in the inline
			// data must derive from it.
			var settings = (SocialSettings)Activator.CreateInstance(settingsType);
			settings.showDefaultAchievementsPopup = true;
			bool? initialized = null, scored = null;

			platform.Initialize(null, settings, ok => initialized = ok);
			platform.ReportScore(100, "board", ok => scored = ok);
			platform.ShowDefaultAchievementUI();
			platform.ShowDefaultLeaderboardUI();

			// The refusal must reach the callback as false rather than leave it null. With no
			// session the score report also ends false, and neither UI call may log a line
			// starting "Social.Show".
			Assert.False(initialized);
			Assert.False(platform.IsUserAuthenticated);
			Assert.True(platform.ShowDefaultAchievementPopup);
			Assert.False(scored);
			// Each platform logs the shared refusal line and also its own line from the inline
			// data.
			Assert.Contains("Social.localUser.Authenticate refused", log);
			Assert.Contains(platformLog, log);
			Assert.DoesNotContain(log, l => l.StartsWith("Social.Show"));
			platform.Dispose();
		}

		[Fact]
		public void GameCenterPassesReportAndResetThroughToThePlatform()
		{
			var platform = new GameCenterAchievements();
			platform.Initialize(null, new GameCenterSettings(), null);
			string reported = null;

			// The four callback values are joined into one string so a single equality checks all
			// of them. The expected "False first_pet 50 True" means the report failed, but the id,
			// the progress of 50 and the notify flag passed through unchanged.
			platform.ReportAchievementProgress("first_pet", 50f, true, (ok, id, progress, notify) => reported = ok + " " + id + " " + progress + " " + notify);
			platform.ResetAchievements();

			Assert.Equal("False first_pet 50 True", reported);
			Assert.Contains("Social: reset achievements failed", log);
		}
	}
}
