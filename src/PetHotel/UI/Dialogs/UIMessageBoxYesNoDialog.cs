/*
 * Shows a yes/no message box. Show stores the headline and message loca ids, the button flags and
 * the accept and decline callbacks, then ShowInternal leads to UpdateDataInternal, which localizes
 * both texts and activates each button whose flag is set. The click listeners are attached once in
 * OnAwake, so they always run the callbacks stored by the latest Show.
 */
using System;
using elbeRo;
using elbeRo.UI.UGUI;
using UnityEngine;
using UnityEngine.Assertions;
using UnityEngine.UI;

namespace PetHotel.UI.Dialogs
{
	[AddComponentMenu("PetHotel/UI/Dialogs/UI: MessageBox YesNo Dialog")]
	public class UIMessageBoxYesNoDialog : AbstractDialog<UIMessageBoxYesNoDialog>
	{
		[SerializeField, VerifyNotNull, Header("Dynamic Data")]
		private Text messageText;

		[SerializeField, VerifyNotNull]
		private Text headlineText;

		[SerializeField, VerifyNotNull, Header("Buttons")]
		private GameObject acceptButton;

		[SerializeField, VerifyNotNull]
		private GameObject declineButton;

		/// <summary>
		/// Bit flags: Yes | No (3) shows both buttons, and 0 shows neither.
		/// </summary>
		[Flags]
		public enum MessageBoxButtons : int
		{
			Yes = 1,
			No = 2
		}

		private string currentLocaId;
		private string currentHeadlineLocaId;
		private MessageBoxButtons currentButtons;

		private Action currentAccept;
		private Action currentDecline;

		protected override void OnAwake()
		{
			base.OnAwake();
			
			UGUIEventListener.Get(acceptButton).onPointerClick += HandleAcceptButtonClickEvent;
			UGUIEventListener.Get(declineButton).onPointerClick += HandleDeclineButtonClickEvent;
		}

		/// <summary>
		/// When buttons is left out, only the accept button is shown; accept and decline may stay
		/// null.
		/// </summary>
		public void Show(string headlineLocaId, string locaId, MessageBoxButtons buttons = MessageBoxButtons.Yes, Action accept = null, Action decline = null)
		{
			currentLocaId = locaId;
			currentHeadlineLocaId = headlineLocaId;
			currentDecline = decline;
			currentAccept = accept;
			currentButtons = buttons;

			ShowInternal();
		}

		protected override void UpdateDataInternal()
		{
			// set textfields
			messageText.text = string.IsNullOrEmpty(currentLocaId) ? null : Localizer.Get(currentLocaId);
			// Like the message, a null or empty headline id sets null text instead of looking
			// anything up.
			headlineText.text = string.IsNullOrEmpty(currentHeadlineLocaId) ? null : Localizer.Get(currentHeadlineLocaId);
			// hide buttons if not needed
			acceptButton.SetActive(!((currentButtons & MessageBoxButtons.Yes) == 0));
			declineButton.SetActive(!((currentButtons & MessageBoxButtons.No) == 0));
		}

		/// <summary>
		/// Decline wins: with Yes | No the default action behaves like a No click, with only Yes it
		/// behaves like a Yes click, and with no flag set it falls back to the base behaviour.
		/// </summary>
		protected override void PerformDefaultAction()
		{
			if((currentButtons & MessageBoxButtons.No) != 0)
			{
				HandleDeclineButtonClickEvent(declineButton);
			}
			else if((currentButtons & MessageBoxButtons.Yes) != 0)
			{
				HandleAcceptButtonClickEvent(acceptButton);
			}
			else
			{
				base.PerformDefaultAction();
			}
		}

		#region UI Callback Methods
		private void HandleAcceptButtonClickEvent(GameObject go)
		{
			// The dialog is hidden before the callback runs, so a callback may show this dialog
			// again without the hide closing it.
			Hide();

			if (currentAccept != null)
			{
				currentAccept();
			}
		}

		private void HandleDeclineButtonClickEvent(GameObject go)
		{
			Hide();

			if (currentDecline != null)
			{
				currentDecline();
			}
		}
		#endregion
	}
}
