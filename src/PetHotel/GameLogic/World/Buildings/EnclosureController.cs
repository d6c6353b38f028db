using elbeRo.UI.Menu;
using PetHotel.GameLogic.Animals;
using PetHotel.GameLogic.Items;
using PetHotel.GameLogic.Minigames;
using PetHotel.GameLogic.Player;
using PetHotel.GameLogic.Quests;
using PetHotel.GameLogic.Quests.Goals;
using PetHotel.UI.Menus.HUD;

namespace PetHotel.GameLogic.World.Buildings
{
	/// <summary>
	/// Runtime controller of one enclosure: joins the enclosure in the scene with its saved
	/// record, starts the enclosure minigame when the enclosure is tapped and takes the care of
	/// its guests.
	/// </summary>
	public sealed class EnclosureController : IMinigameTarget
	{
		private readonly BuildingController building;
		private readonly Enclosure enclosure;
		private readonly EnclosureRecord record;
		private MinigameRuntime minigame;

		/// <summary>
		/// Attaches itself to the enclosure and its record and creates the controllers of its
		/// interactable objects.
		/// </summary>
		public EnclosureController(BuildingController building, Enclosure enclosure, EnclosureRecord record)
		{
			this.building = building;
			this.enclosure = enclosure;
			this.record = record;
			enclosure.Controller = this;
			record.Controller = this;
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
		/// The kinds of the guests' animals; 0 while the enclosure is empty.
		/// </summary>
		public AnimalType GuestType
		{
			get { return record.Mission ? record.Mission.GetAnimalType() : 0; }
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
		/// While the enclosure minigame is played on this enclosure, gives the guests a treat;
		/// otherwise starts the minigame on it and shows the "MinigameEnclosure" menu. A locked
		/// enclosure ignores the tap.
		/// </summary>
		public void TryInteraction()
		{
			if (!record.IsUnlocked)
			{
				return;
			}

			MinigameRuntime runtime;
			if (MinigameRuntimeManager.TryGetMinigameRuntime(MinigameDatabase.EnclosureMinigame, out runtime) &&
				runtime.Target == this)
			{
				TryCare(building.Record.Settings.TreatItem, "treat");
			}
			else if ((minigame = MinigameRuntimeManager.StartMinigame(MinigameDatabase.EnclosureMinigame, this)) != null)
			{
				MinigameRuntimeManager.OnMinigameStopped += HandleMinigameStopped;
				MenuManager.Instance.ActivateMenu("MinigameEnclosure");
			}
		}

		/// <summary>
		/// Fills the bowl unless it is full: the food bowl with one of the player's food items of
		/// the building, the water bowl with water.
		/// </summary>
		public void TryFillBowl(Bowl bowl)
		{
			if (bowl == enclosure.FoodBowl)
			{
				if (record.FoodBowlState != BowlState.Full && TryCare(building.Record.Settings.FoodItem, "food"))
				{
					record.FoodBowlState = BowlState.Full;
					enclosure.UpdateUnlocked(false);
				}
			}
			else if (record.WaterBowlState != BowlState.Full && TryCare(null, "water"))
			{
				record.WaterBowlState = BowlState.Full;
				enclosure.UpdateUnlocked(false);
			}
		}

		/// <summary>
		/// Cleans the enclosure if it is dirty.
		/// </summary>
		public void TryClean()
		{
			if (record.IsDirty && TryCare(null, "clean"))
			{
				record.IsDirty = false;
				enclosure.UpdateDirt(false, false);
			}
		}

		/// <summary>
		/// One care action for the guests: uses one of the item, if the action needs one, shows
		/// the player's new count on the HUD and reports EnclosureGoal progress with the trigger
		/// and the guests' "type". False, doing nothing, while the enclosure is locked or has no
		/// guests, or when the player has none of the item.
		/// </summary>
		private bool TryCare(ItemSettings item, string trigger)
		{
			if (!record.IsUnlocked || record.IsEmpty || item && !LocalPlayer.Instance.TryUseItem(item))
			{
				return false;
			}

			if (item)
			{
				UIHUDMenu.Instance.ShowItemCollect(item);
			}
			QuestManager.ReportQuestProgress(QuestProgress.Create<EnclosureGoal>(1)
				.AddParameter("trigger", trigger)
				.AddParameter("type", GuestType));
			return true;
		}

		/// <summary>
		/// Reports MinigameGoal progress with the "minigame" and the guests' "type" once the
		/// enclosure minigame started on this enclosure stops.
		/// </summary>
		private void HandleMinigameStopped(MinigameRuntime runtime)
		{
			if (runtime == minigame)
			{
				MinigameRuntimeManager.OnMinigameStopped -= HandleMinigameStopped;
				QuestManager.ReportQuestProgress(QuestProgress.Create<MinigameGoal>(1)
					.AddParameter("minigame", MinigameDatabase.EnclosureMinigame)
					.AddParameter("type", GuestType));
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
