using System;
using System.Collections.Generic;
using PetHotel.GameLogic.World.Buildings.Statemachine;

namespace PetHotel.GameLogic.World.Buildings
{
	/// <summary>
	/// Runtime controller of one building in the scene: owns the upgrade statemachine runtime,
	/// set to the saved level, and the controllers of the building's enclosures.
	/// </summary>
	public sealed class BuildingController : IDisposable
	{
		private readonly AbstractBuilding building;
		private readonly BuildingRecord record;
		private BuildingRuntime runtime;
		private readonly List<EnclosureController> enclosures = new List<EnclosureController>();

		/// <summary>
		/// Binds the record to this controller, starts the runtime in the record's current level,
		/// creates a controller for every enclosure below the building, inactive ones included,
		/// and registers with the BuildingManager.
		/// </summary>
		public BuildingController(AbstractBuilding building, BuildingRecord record)
		{
			this.building = building;
			this.record = record;
			record.Controller = this;

			runtime = new BuildingRuntime(record.Settings);
			// The runtime starts in the saved level's state, so only that state is entered; a
			// level without an upgrade state leaves the graph's start state.
			UpgradeState state = record.GetUpgradeState(record.GetCurrentLevel());
			if (state)
			{
				runtime.Statemachine.StartState = state;
			}
			runtime.Start();

			foreach (Enclosure enclosure in building.GetComponentsInChildren<Enclosure>(true))
			{
				var controller = new EnclosureController(this, enclosure, record.LoadOrCreateEnclosure(enclosure.Settings));
				enclosures.Add(controller);
				controller.UpdateView(true);
			}

			BuildingManager.Register(this);
		}

		public AbstractBuilding Building
		{
			get { return building; }
		}

		public BuildingRecord Record
		{
			get { return record; }
		}

		/// <summary>
		/// Null once disposed.
		/// </summary>
		public BuildingRuntime Runtime
		{
			get { return runtime; }
		}

		public void RemoveEnclosure(EnclosureController enclosure)
		{
			enclosures.Remove(enclosure);
		}

		/// <summary>
		/// Unregisters, releases the record and the enclosures, and disposes the runtime.
		/// </summary>
		public void Dispose()
		{
			if (runtime == null)
			{
				return;
			}
			BuildingManager.Unregister(this);
			if (record.Controller == this)
			{
				record.Controller = null;
			}
			enclosures.Clear();
			runtime.Dispose();
			runtime = null;
		}

		/// <summary>
		/// False for null and once disposed.
		/// </summary>
		public static implicit operator bool(BuildingController controller)
		{
			return controller != null && controller.runtime != null;
		}
	}
}
