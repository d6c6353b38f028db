// Stand-in for the Google Play Games plug-in's sign-in platform. It only logs; sign-in itself
// goes through UnityEngine.Social, whose stand-in refuses it.
using UnityEngine;

namespace GooglePlayGames
{
	public class PlayGamesPlatform
	{
		private static PlayGamesPlatform instance;

		/// <summary>
		/// The platform, made on first use.
		/// </summary>
		public static PlayGamesPlatform Instance
		{
			get
			{
				if (instance == null)
				{
					instance = new PlayGamesPlatform();
				}
				return instance;
			}
		}

		/// <summary>
		/// Makes the platform the active social platform.
		/// </summary>
		public static PlayGamesPlatform Activate()
		{
			Debug.Log("Google Play Games: activate");
			return Instance;
		}

		public void SignOut()
		{
			Debug.Log("Google Play Games: sign out");
		}
	}
}
