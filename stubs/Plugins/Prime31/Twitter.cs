// Stand-in for the Prime31 Twitter plug-in (Android). There is no Twitter here: nobody is logged
// in, the login dialog fails at once and every post or request raises its failure event.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Prime31
{
	/// <summary>
	/// The Android side of the plug-in. Failures are raised synchronously.
	/// </summary>
	public static class TwitterAndroid
	{
		public static void init(string consumerKey, string consumerSecret)
		{
			Debug.Log("Twitter: init");
		}

		public static bool isLoggedIn()
		{
			return false;
		}

		public static void showLoginDialog()
		{
			TwitterManager.raiseLoginFailed("Twitter: login refused");
		}

		public static void postStatusUpdate(string status)
		{
			TwitterManager.raisePostFailed("Twitter: not logged in, status not posted");
		}

		public static void postStatusUpdate(string status, byte[] image)
		{
			TwitterManager.raisePostFailed("Twitter: not logged in, status with image not posted");
		}

		public static void postStatusUpdate(string status, string pathToImage)
		{
			TwitterManager.raisePostFailed("Twitter: not logged in, status with image not posted");
		}

		public static void performRequest(string methodType, string path, Dictionary<string, string> parameters)
		{
			TwitterManager.raiseRequestFailed("Twitter: not logged in, " + methodType + " " + path + " refused");
		}
	}

	/// <summary>
	/// The plug-in's events. Only the failure events are ever raised.
	/// </summary>
	public static class TwitterManager
	{
		public static event Action<string> loginSucceededEvent;
		public static event Action<string> loginFailedEvent;
		public static event Action<object> postSucceededEvent;
		public static event Action<string> postFailedEvent;
		public static event Action<object> requestSucceededEvent;
		public static event Action<string> requestFailedEvent;

		internal static void raiseLoginFailed(string error)
		{
			if (loginFailedEvent != null)
			{
				loginFailedEvent(error);
			}
		}

		internal static void raisePostFailed(string error)
		{
			if (postFailedEvent != null)
			{
				postFailedEvent(error);
			}
		}

		internal static void raiseRequestFailed(string error)
		{
			if (requestFailedEvent != null)
			{
				requestFailedEvent(error);
			}
		}
	}
}
