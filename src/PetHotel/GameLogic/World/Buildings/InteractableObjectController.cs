using PetHotel.GameLogic.Quests;
using PetHotel.GameLogic.Quests.Goals;

namespace PetHotel.GameLogic.World.Buildings
{
	/// <summary>
	/// Runtime controller of one interactable object; shows the object while its enclosure is
	/// unlocked and reports the player's interactions with it.
	/// </summary>
	public sealed class InteractableObjectController
	{
		private readonly InteractableObject interactableObject;
		private readonly EnclosureController enclosure;

		public InteractableObjectController(InteractableObject interactableObject, EnclosureController enclosure)
		{
			this.interactableObject = interactableObject;
			this.enclosure = enclosure;
			interactableObject.Controller = this;
		}

		/// <summary>
		/// Shows or hides the object after the enclosure's unlock state; the change is always
		/// immediate.
		/// </summary>
		public void UpdateUnlocked(bool immediately)
		{
			interactableObject.cachedGameObject.SetActive(enclosure.Record.IsUnlocked);
		}

		/// <summary>
		/// Reports InteractionGoal progress with the object's "name" and the guests' "type".
		/// </summary>
		public void Interact()
		{
			QuestManager.ReportQuestProgress(QuestProgress.Create<InteractionGoal>(1)
				.AddParameter("name", interactableObject.name)
				.AddParameter("type", enclosure.GuestType));
		}
	}
}
