// Stand-in for the Supersonic (ironSource) rewarded-video ad network behind the game's
// SupersonicManager. No video is available unless a test makes one available.
using System;
using UnityEngine;

namespace PetHotel.Platform.Ads
{
	/// <summary>
	/// Rewarded videos: availability and showing.
	/// </summary>
	public class SupersonicManager : MonoBehaviourSingleton<SupersonicManager>
	{
		/// <summary>
		/// Raised with the new availability when it changes.
		/// </summary>
		public event Action<bool> OnRewardedVideoAvailabilityChanged;

		public bool RewardedVideoAvailable { get; private set; }

		/// <summary>
		/// Sets whether the ad network has a video to show (for tests).
		/// </summary>
		public void SetRewardedVideoAvailable(bool available)
		{
			if (RewardedVideoAvailable != available)
			{
				RewardedVideoAvailable = available;
				if (OnRewardedVideoAvailabilityChanged != null)
				{
					OnRewardedVideoAvailabilityChanged(available);
				}
			}
		}

		/// <summary>
		/// Shows a video of the placement; <paramref name="videoShown"/> tells whether one was
		/// watched, which is only possible while one is available.
		/// </summary>
		public void ShowRewardedVideo(string placement, Action<bool> videoShown)
		{
			Debug.Log("Supersonic: rewarded video " + placement + (RewardedVideoAvailable ? " shown" : " not available"));
			if (videoShown != null)
			{
				videoShown(RewardedVideoAvailable);
			}
		}
	}
}
