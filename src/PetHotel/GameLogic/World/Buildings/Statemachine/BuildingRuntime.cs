using elbeRo.Statemachine;

namespace PetHotel.GameLogic.World.Buildings.Statemachine
{
	/// <summary>
	/// Runs a runtime copy of a building's settings; its current state is the building's
	/// current upgrade level, set through SetState. It is not updated each frame, so the
	/// transitions between the levels only describe the upgrade path and are never taken.
	/// </summary>
	public sealed class BuildingRuntime : StatemachineRuntime
	{
		public BuildingRuntime(BuildingSettings settings) : base(settings)
		{
		}

		public BuildingStatemachine BuildingStatemachine
		{
			get { return Statemachine as BuildingStatemachine; }
		}

		/// <summary>
		/// The runtime copy of the settings.
		/// </summary>
		public BuildingSettings BuildingInstance
		{
			get { return Controller as BuildingSettings; }
		}
	}
}
