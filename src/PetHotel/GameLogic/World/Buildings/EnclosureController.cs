using PetHotel.GameLogic.Minigames;

namespace PetHotel.GameLogic.World.Buildings
{
	/// <summary>
	/// Runtime controller of one enclosure: joins the enclosure in the scene with its saved
	/// record and starts the enclosure minigame when the enclosure is tapped.
	/// </summary>
	public sealed class EnclosureController : IMinigameTarget
	{
		private readonly BuildingController building;
		private readonly Enclosure enclosure;
		private readonly EnclosureRecord record;

		/// <summary>
		/// Attaches itself to the enclosure and creates the controllers of its interactable
		/// objects.
		/// </summary>
		public EnclosureController(BuildingController building, Enclosure enclosure, EnclosureRecord record)
		{
			this.building = building;
			this.enclosure = enclosure;
			this.record = record;
			enclosure.Controller = this;
			foreach (InteractableObject io in enclosure.InteractableObjects)
			{
				new InteractableObjectController(io, this);
			}
		}

		public EnclosureRecord Record
		{
			get { return record; }
		}

		/// <summary>
		/// Shows the record's state in the scene: bowls, interactable objects and dirt.
		/// </summary>
		public void UpdateView(bool immediately)
		{
			enclosure.UpdateUnlocked(immediately);
			enclosure.UpdateDirt(record.IsDirty, immediately);
		}

		/// <summary>
		/// Starts the enclosure minigame on this enclosure; a locked enclosure ignores the tap.
		/// </summary>
		public void TryInteraction()
		{
			if (record.IsUnlocked)
			{
				MinigameRuntimeManager.StartMinigame(MinigameDatabase.EnclosureMinigame, this);
			}
		}

		/// <summary>
		/// False for null and once the building's controller is disposed.
		/// </summary>
		public static implicit operator bool(EnclosureController controller)
		{
			return controller != null && controller.building;
		}
	}
}
