using System.Collections.Generic;
using elbeRo.Statemachine;

namespace PetHotel.GameLogic.World.Buildings.Statemachine
{
	/// <summary>
	/// Root graph of a building: its upgrade levels are UpgradeStates linked by transitions from
	/// each level to the next, beginning at the start state.
	/// </summary>
	public sealed class BuildingStatemachine : SerializedStatemachine
	{
		/// <summary>
		/// Not serialized, so a runtime copy of the graph gathers its own copied states.
		/// </summary>
		[System.NonSerialized]
		private List<UpgradeState> upgradeStates;

		/// <summary>
		/// The upgrade states reachable from the start state, gathered on first use by the owning
		/// settings' BreadthFirst walk. The list is kept, so callers may sort it in place.
		/// </summary>
		public List<UpgradeState> UpgradeStates
		{
			get
			{
				if (upgradeStates == null)
				{
					upgradeStates = new List<UpgradeState>();
					var settings = Controller as BuildingSettings;
					if (settings && StartState)
					{
						// The predicate never matches, so the search visits every reachable state.
						settings.BreadthFirst(StartState, node =>
						{
							var upgradeState = node as UpgradeState;
							if (upgradeState)
							{
								upgradeStates.Add(upgradeState);
							}
							return false;
						});
					}
				}
				return upgradeStates;
			}
		}
	}
}
