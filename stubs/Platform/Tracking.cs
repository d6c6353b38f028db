// Stand-in for the analytics service behind the game's tracking calls: each event is written to
// the log.
using UnityEngine;

namespace PetHotel.Platform
{
	/// <summary>
	/// Analytics events.
	/// </summary>
	public static class Tracking
	{
		public static void LogStartscreenButtonEvent(string button)
		{
			Debug.Log("Tracking: start screen button \"" + button + "\"");
		}

		public static void LogMissionFinished(bool withBonus, int satisfaction)
		{
			Debug.Log("Tracking: mission finished, bonus " + withBonus + ", satisfaction " + satisfaction);
		}
	}
}
