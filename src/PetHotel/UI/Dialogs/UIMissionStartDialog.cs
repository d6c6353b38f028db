/*
 * Shows a mission briefing with animal and owner portraits and lets the player accept or skip it.
 * Both buttons call AcceptOrDenyMission, which hides the dialog and, once hiding completes, plays
 * the accept sound on accept and passes true or false to the stored callback. The default action
 * and escape both simulate a click on skip when the mission can be skipped, and on accept
 * otherwise.
 */
using System;
using elbeRo;
using elbeRo.Extensions;
using PetHotel.GameLogic.Missions;
using UnityEngine;
using UnityEngine.Assertions;
using UnityEngine.UI;

namespace PetHotel.UI.Dialogs
{
	[AddComponentMenu("PetHotel/UI/Dialogs/UI: MissionStart Dialog")]
	public sealed class UIMissionStartDialog : AbstractDialog<UIMissionStartDialog>
	{
		// data
		[SerializeField, VerifyNotNull, Header("Dynamic Data")]
		private Image animalPortrait;

		[SerializeField, VerifyNotNull]
		private Text briefingTextLabel;

		[SerializeField, VerifyNotNull]
		private Image ownerPortrait;

		// buttons
		[SerializeField, VerifyNotNull, Header("Buttons")]
		private GameObject acceptButton;

		[SerializeField, VerifyNotNull]
		private GameObject skipButton;

		// sound
		[SerializeField, VerifyNotNull, Header("Sound")]
		private AudioObject missionAcceptedSound;

		private MissionRecord currentMission;
		private Action<bool> onAccepted;

		protected override void OnAwake()
		{
			base.OnAwake();

			// Assigned with =, replacing any earlier handler on the listener; PerformDefaultAction
			// and HandleEscapeEvent reach these handlers through OnPointerClick(null).
			elbeRo.UI.UGUI.UGUIEventListener.Get(acceptButton).onPointerClick = HandleAcceptButtonClickEvent;
			elbeRo.UI.UGUI.UGUIEventListener.Get(skipButton).onPointerClick = HandleSkipButtonClickEvent;
		}

		public void Show(MissionRecord missionRecord, Action<bool> onAccepted)
		{
			currentMission = missionRecord;
			this.onAccepted = onAccepted;

			this.ShowInternal();
		}

		protected override void UpdateDataInternal()
		{
			// Set brief text
			briefingTextLabel.text = currentMission.GetLocalizedBriefing();

			// Animal record portrait
			animalPortrait.ApplySprite(currentMission.Animals[0].Record.Settings.PortraitImage);

			// Owner portrait
			ownerPortrait.ApplySprite(currentMission.Owner.Settings.Portrait);

			// Can this mission be skipped?
			if (skipButton)
			{
				skipButton.SetActive(currentMission.Settings.CanBeSkipped);
			}
		}

		/// <summary>
		/// While the dialog is already hiding, no click is simulated.
		/// </summary>
		protected override void PerformDefaultAction()
		{
			if (!IsHiding)
			{
				// Skip the mission if possible, otherwise accept it
				if (currentMission.Settings.CanBeSkipped)
				{
					elbeRo.UI.UGUI.UGUIEventListener.Get(skipButton).OnPointerClick(null);
				}
				else
				{
					elbeRo.UI.UGUI.UGUIEventListener.Get(acceptButton).OnPointerClick(null);
				}
			}
		}

		/// <summary>
		/// The sound and callback wait for Hide's completion callback, so the caller learns the
		/// choice only after the dialog has closed.
		/// </summary>
		private void AcceptOrDenyMission(bool accept)
		{
			// Close dialog with defined animation
			Hide(() =>
			{
				if (accept)
				{
					AudioManager.Play(missionAcceptedSound);
				}

				// Notify AnimalView
				if (onAccepted != null)
				{
					onAccepted(accept);
				}
			});
		}

		#region UI Callback Methods

		private void HandleAcceptButtonClickEvent(GameObject go)
		{
			AcceptOrDenyMission(true);
		}

		private void HandleSkipButtonClickEvent(GameObject go)
		{
			AcceptOrDenyMission(false);
		}

		#endregion

		/// <summary>
		/// Makes the same skip-or-accept choice as PerformDefaultAction, but without the IsHiding
		/// check.
		/// </summary>
		protected override void HandleEscapeEvent()
		{
			// Skip the mission if possible, otherwise accept it
			if (currentMission.Settings.CanBeSkipped)
			{
				elbeRo.UI.UGUI.UGUIEventListener.Get(skipButton).OnPointerClick(null);
			}
			else
			{
				elbeRo.UI.UGUI.UGUIEventListener.Get(acceptButton).OnPointerClick(null);
			}
		}
	}
}
