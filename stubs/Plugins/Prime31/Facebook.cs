// Stand-in for the Prime31 Facebook plug-in (Android). There is no Facebook here: a session is
// never valid, a login is refused through FacebookManager.loginFailedEvent, and posts fail
// through their callbacks.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Prime31
{
	/// <summary>
	/// Facebook Graph API access. Every request fails.
	/// </summary>
	public class Facebook
	{
		private const string NoSession = "Facebook: no valid session";

		private static Facebook facebook;

		public static Facebook instance
		{
			get
			{
				if (facebook == null)
				{
					facebook = new Facebook();
				}
				return facebook;
			}
		}

		public void postMessage(string message, Action<string, object> completionHandler)
		{
			fail(completionHandler);
		}

		public void postMessageWithLink(string message, string link, string linkName, Action<string, object> completionHandler)
		{
			fail(completionHandler);
		}

		public void postMessageWithLinkAndLinkToImage(string message, string link, string linkName, string linkToImage, string caption, Action<string, object> completionHandler)
		{
			fail(completionHandler);
		}

		/// <summary>
		/// A request without a callback: the refusal is only logged.
		/// </summary>
		public void graphRequest(string graphPath, string httpMethod, Dictionary<string, string> parameters)
		{
			Debug.LogWarning(NoSession + ": " + httpMethod + " " + graphPath);
		}

		public void postScore(int score, Action<bool> completionHandler)
		{
			if (completionHandler != null)
			{
				completionHandler(false);
			}
		}

		private static void fail(Action<string, object> completionHandler)
		{
			if (completionHandler != null)
			{
				completionHandler(NoSession, null);
			}
		}
	}

	/// <summary>
	/// The Android side of the plug-in: session, login and dialogs.
	/// </summary>
	public static class FacebookAndroid
	{
		public static void init(bool printDebugOutput)
		{
			Debug.Log("Facebook: init");
		}

		public static void setSessionLoginBehavior(int loginBehavior)
		{
			Debug.Log("Facebook: session login behavior " + loginBehavior);
		}

		public static bool isSessionValid()
		{
			return false;
		}

		public static void loginWithReadPermissions(string[] permissions)
		{
			FacebookManager.raiseLoginFailed("Facebook: login refused");
		}

		public static void logout()
		{
			Debug.Log("Facebook: logout");
		}

		public static void showDialog(string dialogType, Dictionary<string, string> parameters)
		{
			Debug.LogWarning("Facebook: no dialog " + dialogType + " without a session");
		}

		public static void showFacebookShareDialog(Dictionary<string, object> parameters)
		{
			Debug.LogWarning("Facebook: no share dialog without a session");
		}
	}

	/// <summary>
	/// The plug-in's events.
	/// </summary>
	public static class FacebookManager
	{
		/// <summary>
		/// Raised when a session opens; never, here.
		/// </summary>
		public static event Action sessionOpenedEvent;

		/// <summary>
		/// Raised with the error when a login fails.
		/// </summary>
		public static event Action<string> loginFailedEvent;

		internal static void raiseLoginFailed(string error)
		{
			if (loginFailedEvent != null)
			{
				loginFailedEvent(error);
			}
		}
	}

	/// <summary>
	/// The cross-platform binding of the plug-in; only looked up.
	/// </summary>
	public static class FacebookBinding
	{
	}
}
