using elbeRo.Attributes;
using UnityEngine;

namespace PetHotel.GameLogic.World.Buildings
{
	/// <summary>
	/// A place inside an enclosure where an animal or item can appear, found again by its guid.
	/// </summary>
	[AddComponentMenu("PetHotel/GameLogic/World/Buildings/World: Spawnpoint")]
	public sealed class Spawnpoint : CachedMonoBehaviour
	{
		[SerializeField]
		[Guid]
		private string guid;

		public string Guid
		{
			get { return guid; }
		}
	}
}
