/*
 * Shows a progress dialog with an optional icon and back button. Update and UpdateDataInternal
 * copy the value from a caller-supplied getter into the bar's fillAmount, and Hide clears the
 * getter so polling stops. Escape does nothing. The close button hides the dialog through the base
 * handler, then runs the back callback.
 */
using System;
using elbeRo;
using elbeRo.Extensions;
using UnityEngine;
using UnityEngine.Assertions;
using UnityEngine.UI;
using Object = UnityEngine.Object;

namespace PetHotel.UI.Dialogs
{
	public sealed class UIProgressDialog : AbstractDialog<UIProgressDialog>
	{

		[SerializeField, VerifyNotNull]
		private Image image;

		[SerializeField, VerifyNotNull]
		private Image progressBar;

		/// <summary>
		/// Unity clamps fillAmount to 0..1, so larger or smaller results fill the bar fully or
		/// leave it empty.
		/// </summary>
		private Func<float> progressGetter;
		private Sprite currentIcon;
		private bool showBackButton = false;
		private bool hideMenu;
		private Action backButtonCallback;

		/// <summary>
		/// Backed by hideMenu, so each Show call decides the value the base class reads here.
		/// </summary>
		public override bool HideCurrentMenu
		{
			get { return hideMenu; }
			set { hideMenu = value; }
		}

		protected override void Update()
		{
			base.Update();
			if(progressGetter != null)
			{
				progressBar.fillAmount = progressGetter();
			}
		}

		protected override void PerformDefaultAction()
		{
			// The progress dialog is not closed on escape
		}

		public void Show(Sprite icon, Func<float> progressGetter, bool hideMenu = false, bool showBackButton = false, Action backButtonCallback = null)
		{
			this.progressGetter = progressGetter;
			this.currentIcon = icon;
			this.showBackButton = showBackButton;
			this.backButtonCallback = backButtonCallback;
			this.hideMenu = hideMenu;
			this.ShowInternal();
		}

		public override bool Hide(Action onComplete = null)
		{
			this.progressGetter = null;
			return base.Hide(onComplete);
		}

		protected override void UpdateDataInternal()
		{
			// A null icon turns the image off through Unity's object-to-bool conversion.
			image.gameObject.SetActive(currentIcon);
			image.ApplySprite(currentIcon, true, false);

			closeButton.SetActive(showBackButton);

			if(progressGetter != null && progressBar)
			{
				progressBar.fillAmount = progressGetter();
			}
		}

		protected override void HandleCloseButtonClickedEvent(GameObject go)
		{
			base.HandleCloseButtonClickedEvent(go);
			if(backButtonCallback != null)
			{
				backButtonCallback();
			}
		}
	}
}
