using elbeRo.Database;
using UnityEngine;

namespace PetHotel.GameLogic.World.Buildings
{
	/// <summary>
	/// Design-time data for one enclosure of a building; its id links the saved enclosure record to
	/// the enclosure in the scene.
	/// </summary>
	public sealed class EnclosureSettings : IdAsset
	{
		[SerializeField]
		private bool isUnlocked;

		/// <summary>
		/// Whether a new enclosure record starts unlocked.
		/// </summary>
		public bool IsUnlocked
		{
			get { return isUnlocked; }
		}
	}
}
