using System;
using elbeRo;
using elbeRo.Extensions;
using elbeRo.UI.UGUI;
using PetHotel.GameLogic;
using PetHotel.GameLogic.Player;
using UnityEngine;
using UnityEngine.UI;

namespace PetHotel.UI.Dialogs
{
	/// <summary>
	/// The daily spin: once a day the spin button gives the player a random collectible and
	/// sets the next spin a day ahead. The reward is shown until the dialog is closed.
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

			// One spin a day, however often the button is clicked.
			if (player.Record.NextSpinTime > DateTime.Now)
			{
				return;
			}

			var item = GameSettings.GetRandomItem();
			player.AddItem(item);
			player.Record.NextSpinTime = DateTime.Now.AddDays(1d);

			spinButton.SetActive(false);
			rewardImage.gameObject.SetActive(true);
			rewardImage.ApplySprite(item.Image);
			rewardNameText.gameObject.SetActive(true);
			rewardNameText.text = Localizer.Get(item.Name);
		}
	}
}
