/*
 * Checks the static SocialNetworkingManager's Twitter and Facebook calls against a host that
 * refuses logins and sessions. Log lines are recorded as "Type: message", so assertions can check
 * the severity as well as the text. The Twitter tests run a tenth of a second of frames so that
 * queued work can finish. The Facebook test checks that each call reports the missing session
 * without logging an error.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

namespace Tests.Platform
{
	public class SocialNetworkingTests : EngineTest
	{
		readonly List<string> log = new List<string>();

		public SocialNetworkingTests()
		{
			Application.logMessageReceived += OnLog;
		}

		void OnLog(string message, string stackTrace, LogType type)
		{
			log.Add(type + ": " + message);
		}

		public override void Dispose()
		{
			Application.logMessageReceived -= OnLog;
			base.Dispose();
		}

		[Fact]
		public void TwitterLoginEndsAndReportsFalseWhenRefused()
		{
			SocialNetworkingManager.Initialize();
			bool? result = null;
			SocialNetworkingManager.LoginToTwitter(ok => result = ok);
			// The login completes over frames, not inside the call.
			Run(0.1f);
			Assert.False(result);
			Assert.Contains("Error: Twitter: login refused", log);
		}

		[Fact]
		public void FailedTwitterPostEndsPendingStatusSoFollowAndLoginRun()
		{
			SocialNetworkingManager.InitTwitter("key", "secret");
			// Post, follow and login are queued back to back. The follow's error and the login's
			// false result below show that the later calls still ran after the failed post.
			SocialNetworkingManager.PostTwitterUpdate("hello");
			SocialNetworkingManager.FollowOnTwitter("pethotel");
			bool? login = null;
			SocialNetworkingManager.LoginToTwitter(ok => login = ok);
			Run(0.1f);
			Assert.Contains("Error: Twitter: not logged in, status not posted", log);
			Assert.Contains("Error: Twitter: not logged in, POST 1.1/friendships/create.json refused", log);
			Assert.False(login);
		}

		[Fact]
		public void FacebookCallsReachThePluginAndReportItsRefusal()
		{
			SocialNetworkingManager.InitFacebook();
			bool closed = false;
			System.Action onClosed = () => closed = true;
			// The event is static, so the handler is removed in finally to keep it from reaching
			// other tests.
			SocialNetworkingManager.OnFacebookSessionClosed += onClosed;
			try
			{
				SocialNetworkingManager.LoginToFacebook();
				string error = null;
				// The link uses the reserved .invalid domain, which never resolves.
				SocialNetworkingManager.PostFacebookMessageWithLink("msg", "http://example.invalid", "link", (e, r) => error = e);
				bool? scored = null;
				SocialNetworkingManager.FacebookPostScore(10, ok => scored = ok);
				SocialNetworkingManager.FacebookLike("123", "http://example.invalid/page");
				SocialNetworkingManager.ShowFacebookShareDialog(new Dictionary<string, object>());
				SocialNetworkingManager.LogoutFromFacebook();

				// The missing session is reported either to a callback or as a warning. The final
				// check makes sure no call logged it as an error.
				Assert.False(SocialNetworkingManager.IsFacebookLoggedIn());
				Assert.Equal("Facebook: no valid session", error);
				Assert.False(scored);
				Assert.Contains("Warning: Facebook: no valid session: POST 123/og.likes", log);
				Assert.Contains("Warning: Facebook: no share dialog without a session", log);
				Assert.True(closed);
				Assert.DoesNotContain(log, l => l.StartsWith("Error"));
			}
			finally
			{
				SocialNetworkingManager.OnFacebookSessionClosed -= onClosed;
			}
		}
	}
}
