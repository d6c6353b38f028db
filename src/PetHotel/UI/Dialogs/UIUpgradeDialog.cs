using System.Collections.Generic;
using elbeRo;
using elbeRo.Extensions;
using PetHotel.GameLogic.World.Buildings;
using PetHotel.GameLogic.World.Buildings.Statemachine;
using UnityEngine;
using UnityEngine.UI;

namespace PetHotel.UI.Dialogs
{
	/// <summary>
	/// Lists the upgrades of a building, one <see cref="UIUpgradeItem"/> row per upgrade level,
	/// lowest first.
	/// </summary>
	[AddComponentMenu("PetHotel/UI/Dialogs/UI: Upgrade Dialog")]
	public sealed class UIUpgradeDialog : AbstractDialog<UIUpgradeDialog>
	{
		[SerializeField, VerifyNotNull, Header("Dynamic Data")]
		private Text headlineText;

		[SerializeField, VerifyNotNull, Tooltip("The row prefab (an inactive template)")]
		private GameObject upgradeItemPrefab;

		[SerializeField, VerifyNotNull, Tooltip("The layout group that holds the rows")]
		private LayoutGroup upgradeLayoutGroup;

		private BuildingRecord currentBuilding;

		protected override void OnAwake()
		{
			base.OnAwake();

			// The prefab is only copied.
			upgradeItemPrefab.SetActive(false);
		}

		public void Show(BuildingRecord building)
		{
			currentBuilding = building;
			ShowInternal();
		}

		protected override void UpdateDataInternal()
		{
			headlineText.text = currentBuilding.Settings.GetLocalizedName();

			upgradeLayoutGroup.ClearItems<UIUpgradeItem>();

			// The runtime states are listed when the building is in the world, as the rows check
			// them against the runtime settings; level 0 is the building before any upgrade.
			var statemachine = currentBuilding.GetRuntimeStatemachine();
			if (!statemachine)
			{
				statemachine = currentBuilding.Settings.BuildingStatemachine;
			}

			var states = new List<UpgradeState>(statemachine.UpgradeStates);
			states.Sort((a, b) => a.Level.CompareTo(b.Level));
			foreach (var state in states)
			{
				if (state.Level > 0)
				{
					var go = GameObjectPool.Instantiate(upgradeItemPrefab, upgradeLayoutGroup.transform);
					go.SetActive(true);
					go.GetComponent<UIUpgradeItem>().UpdateData(currentBuilding, state);
				}
			}
		}
	}
}
