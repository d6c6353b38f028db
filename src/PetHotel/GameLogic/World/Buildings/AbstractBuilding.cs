using elbeRo;
using PetHotel.Events.Player;
using PetHotel.GameLogic.Player;
using UnityEngine;

namespace PetHotel.GameLogic.World.Buildings
{
	/// <summary>
	/// A building in the scene with its enclosures as children. Once the local player is
	/// initialized it creates its controller from the player's record of its settings, creating
	/// that record when the save has none.
	/// </summary>
	public abstract class AbstractBuilding : CachedMonoBehaviour
	{
		[SerializeField]
		[VerifyNotNull]
		private BuildingSettings settings;

		public BuildingController Controller { get; private set; }

		protected override void Awake()
		{
			base.Awake();
			Singleton<EventSystem>.Instance.AddListener<PlayerInitializedEvent>(HandlePlayerInitializedEvent);
			if (LocalPlayer.Instance.IsInitialized)
			{
				CreateController();
			}
		}

		private void OnDestroy()
		{
			Singleton<EventSystem>.Instance.RemoveListener<PlayerInitializedEvent>(HandlePlayerInitializedEvent);
			if (Controller != null)
			{
				Controller.Dispose();
			}
		}

		/// <summary>
		/// A newly loaded player replaces the controller of the previous one.
		/// </summary>
		private void HandlePlayerInitializedEvent(PlayerInitializedEvent @event)
		{
			CreateController();
		}

		private void CreateController()
		{
			if (Controller != null)
			{
				Controller.Dispose();
			}

			var buildings = LocalPlayer.Instance.Record.Buildings;
			BuildingRecord record = buildings.Find((b) => b.Settings && b.Settings.Id == settings.Id);
			if (record == null)
			{
				record = new BuildingRecord(settings);
				buildings.Add(record);
			}
			Controller = new BuildingController(this, record);
		}
	}
}
