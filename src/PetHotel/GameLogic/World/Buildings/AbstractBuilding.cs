using elbeRo;
using PetHotel.Events.Player;
using PetHotel.GameLogic.Player;
using PetHotel.UI.Dialogs;
using UnityEngine;
using UnityEngine.EventSystems;

namespace PetHotel.GameLogic.World.Buildings
{
	/// <summary>
	/// A building in the scene with its enclosures as children. Once the local player is
	/// initialized it creates its controller from the player's record of its settings, creating
	/// that record when the save has none. A tap on the building, not on one of its enclosures,
	/// opens the upgrade dialog for its record.
	/// </summary>
	public abstract class AbstractBuilding : CachedMonoBehaviour, IPointerClickHandler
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

		public void OnPointerClick(PointerEventData eventData)
		{
			if (Controller)
			{
				UIUpgradeDialog.Instance.Show(Controller.Record);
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
