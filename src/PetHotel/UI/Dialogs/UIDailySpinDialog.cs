using System;
using elbeRo;
using elbeRo.Extensions;
using elbeRo.UI.UGUI;
using PetHotel.GameLogic;
using PetHotel.GameLogic.Player;
using PetHotel.GameLogic.Quests;
using PetHotel.GameLogic.Quests.Goals;
using PetHotel.UI.Menus.HUD;
using UnityEngine;
using UnityEngine.UI;

namespace PetHotel.UI.Dialogs
{
	/// <summary>
	/// The daily spin: the spin button gives the player a random collectible, shown on the HUD,
	/// reports PlayerGoal progress (DailySpin) and sets the next spin
	/// GameSettings.DailySpinInterval ahead. The reward is shown until the dialog is closed.
	/// </summary>
	[AddComponentMenu("PetHotel/UI/Dialogs/UI: DailySpin Dialog")]
	public sealed class UIDailySpinDialog : AbstractDialog<UIDailySpinDialog>
	{
		[SerializeField, VerifyNotNull, Header("Dynamic Data")]
		private Image rewardImage;

		[SerializeField, VerifyNotNull]
		private Text rewardNameText;

		[SerializeField, VerifyNotNull, Header("Buttons")]
		private GameObject spinButton;

		protected override void OnAwake()
		{
			base.OnAwake();

			UGUIEventListener.Get(spinButton).onPointerClick += HandleSpinButtonClickEvent;
		}

		public void Show()
		{
			ShowInternal();
		}

		protected override void UpdateDataInternal()
		{
			// The reward stays hidden until the spin.
			spinButton.SetActive(true);
			rewardImage.gameObject.SetActive(false);
			rewardNameText.gameObject.SetActive(false);
		}

		private void HandleSpinButtonClickEvent(GameObject button)
		{
			var player = LocalPlayer.Instance;

			// One spin an interval, however often the button is clicked.
			if (player.Record.NextSpinTime > DateTime.Now)
			{
				return;
			}

			var item = GameSettings.GetRandomItem();
			var record = player.AddItem(item);
			player.Record.NextSpinTime = DateTime.Now + GameSettings.DailySpinInterval;
			UIHUDMenu.Instance.ShowItemCollect(item);
			UIHUDMenu.Instance.HighlightCollect(record);
			QuestManager.ReportQuestProgress(QuestProgress.Create<PlayerGoal>(1)
				.AddParameter("trigger", PlayerGoal.TriggerType.DailySpin));

			spinButton.SetActive(false);
			rewardImage.gameObject.SetActive(true);
			rewardImage.ApplySprite(item.Image);
			rewardNameText.gameObject.SetActive(true);
			rewardNameText.text = Localizer.Get(item.Name);
		}
	}
}
