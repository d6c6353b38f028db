using elbeRo;
using elbeRo.Extensions;
using elbeRo.UI.UGUI;
using PetHotel.Extensions;
using PetHotel.GameLogic.Player;
using PetHotel.GameLogic.Quests;
using PetHotel.GameLogic.Quests.Goals;
using PetHotel.GameLogic.World.Buildings;
using PetHotel.GameLogic.World.Buildings.Statemachine;
using UnityEngine;
using UnityEngine.UI;

namespace PetHotel.UI.Dialogs
{
	/// <summary>
	/// Shows an upgrade of a building with its new level and costs; confirming buys it: the
	/// costs are paid, the upgrade is unlocked, the building goes to its level and the upgrade is
	/// reported to the quests. Escape or the close button cancel.
	/// </summary>
	[AddComponentMenu("PetHotel/UI/Dialogs/UI: LevelUp Dialog")]
	public sealed class UILevelUpDialog : AbstractDialog<UILevelUpDialog>
	{
		[SerializeField, VerifyNotNull, Header("Dynamic Data")]
		private Text levelText;

		[SerializeField, VerifyNotNull]
		private Text upgradeNameText;

		[SerializeField, VerifyNotNull]
		private Text costsText;

		[SerializeField, VerifyNotNull]
		private Image iconImage;

		[SerializeField, VerifyNotNull, Header("Buttons")]
		private GameObject confirmButton;

		private BuildingRecord currentBuilding;
		private UpgradeState currentUpgrade;

		protected override void OnAwake()
		{
			base.OnAwake();

			UGUIEventListener.Get(confirmButton).onPointerClick += HandleConfirmButtonClickEvent;
		}

		public void Show(BuildingRecord building, UpgradeState upgrade)
		{
			currentBuilding = building;
			currentUpgrade = upgrade;
			ShowInternal();
		}

		protected override void UpdateDataInternal()
		{
			levelText.text = currentUpgrade.Level.ToString();
			upgradeNameText.text = Localizer.Get(currentUpgrade.UpgradeName);
			costsText.text = currentUpgrade.Costs.ToCredits();
			iconImage.ApplySprite(currentUpgrade.Image);
		}

		private void HandleConfirmButtonClickEvent(GameObject button)
		{
			// Checked again: credits may have changed since the upgrade list was drawn.
			var playerRecord = LocalPlayer.Instance.Record;
			UpgradeStateRecord upgradeRecord;
			if (playerRecord.CanUpgradeBuilding(currentBuilding, currentUpgrade) == UpgradeError.None &&
				currentBuilding.TryGetUpgradeStateRecord(currentUpgrade, out upgradeRecord))
			{
				playerRecord.RemoveCredits(currentUpgrade.Costs);
				currentBuilding.UnlockUpgrade(upgradeRecord);
				currentBuilding.SetCurrentLevel(currentUpgrade.Level);
				// UpgradeGoalController reads the upgraded building under "record".
				QuestManager.ReportQuestProgress(QuestProgress.Create<UpgradeGoal>(1).AddParameter("record", currentBuilding));
			}

			Hide();
		}
	}
}
