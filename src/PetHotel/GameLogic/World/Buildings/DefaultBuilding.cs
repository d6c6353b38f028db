/*
 * Adds no members of its own, giving AbstractBuilding a concrete component.
 */
using UnityEngine;

namespace PetHotel.GameLogic.World.Buildings
{
	[AddComponentMenu("PetHotel/GameLogic/World/Buildings/World: Default Building")]
	public sealed class DefaultBuilding : AbstractBuilding
	{
	}
}
