namespace PetHotel.GameLogic.World.Buildings
{
	/// <summary>
	/// Runtime controller of one interactable object; shows the object while its enclosure is
	/// unlocked.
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
	}
}
