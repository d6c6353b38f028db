using System.Collections.Generic;
using elbeRo.Graphs;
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
		/// The upgrade states reachable from the start state, gathered on first use by walking the
		/// transitions. The list is kept, so callers may sort it in place.
		/// </summary>
		public List<UpgradeState> UpgradeStates
		{
			get
			{
				if (upgradeStates == null)
				{
					upgradeStates = new List<UpgradeState>();
					var visited = new List<INode>();
					var queue = new Queue<INode>();
					var transitions = new List<ITransition>();
					if (StartState)
					{
						queue.Enqueue(StartState);
						visited.Add(StartState);
					}
					while (queue.Count > 0)
					{
						INode node = queue.Dequeue();
						var upgradeState = node as UpgradeState;
						if (upgradeState)
						{
							upgradeStates.Add(upgradeState);
						}

						transitions.Clear();
						GetTransitionsFromNode(transitions, node);
						for (int i = 0; i < transitions.Count; i++)
						{
							INode destination = transitions[i].Destination;
							if (destination != null && !visited.Contains(destination))
							{
								queue.Enqueue(destination);
								visited.Add(destination);
							}
						}
					}
				}
				return upgradeStates;
			}
		}
	}
}
