using System.Collections.Generic;
using PetHotel.GameLogic.Animals;

namespace PetHotel.GameLogic.World.Buildings
{
	/// <summary>
	/// Keeps the controllers of the buildings in the scene; each controller registers itself
	/// when created and leaves when disposed.
	/// </summary>
	public static class BuildingManager
	{
		private static readonly List<BuildingController> buildings = new List<BuildingController>();

		internal static void Register(BuildingController building)
		{
			buildings.Add(building);
		}

		internal static void Unregister(BuildingController building)
		{
			buildings.Remove(building);
		}

		/// <summary>
		/// Finds the first building whose animal type shares a flag with the given type.
		/// </summary>
		public static bool TryGetBuilding(AnimalType type, out BuildingController building)
		{
			for (int i = 0; i < buildings.Count; i++)
			{
				if ((buildings[i].Record.Settings.AnimalType & type) != 0)
				{
					building = buildings[i];
					return true;
				}
			}
			building = null;
			return false;
		}
	}
}
