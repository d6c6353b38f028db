using elbeRo;
using PetHotel.Extensions;
using PetHotel.Platform;
using PetHotel.Platform.IAP;
using PetHotel.Platform.Social.Achievements;
using UnityEngine;
using UnityEngine.Assertions;
using UnityEngine.Events;
using UnityEngine.UI;

namespace PetHotel.UI.Dialogs
{
	[AddComponentMenu("PetHotel/UI/Dialogs/UI: Options Dialog")]
	public sealed class UIOptionsDialog : AbstractDialog<UIOptionsDialog>
	{
		// sliders
		[SerializeField, VerifyNotNull]
		private Slider musicSlider;

		[SerializeField, VerifyNotNull]
		private Slider sfxSlider;

		// buttons
		[SerializeField, VerifyNotNull]
		private GameObject restoreButton;

		[SerializeField, VerifyNotNull]
		private GameObject logOutButton;

		[SerializeField, VerifyNotNull]
		private GameObject legalButton;

		[SerializeField, VerifyNotNull]
		private GridLayoutGroup grid;

		[SerializeField, VerifyNotNullOrEmpty]
		private string germanLegalLink;

		[SerializeField, VerifyNotNullOrEmpty]
		private string englishLegalLink;

		[SerializeField, VerifyNotNull]
		private Text versionText;

		protected override void OnAwake()
		{
			base.OnAwake();

			// Attach event listener
			musicSlider.onValueChanged.AddListener(value => HandleMusicSliderChangedEvent());
			sfxSlider.onValueChanged.AddListener(value => HandleSfxSliderChangedEvent());

			elbeRo.UI.UGUI.UGUIEventListener.Get(restoreButton).onPointerClick += HandleRestoreButtonClickEvent;
			elbeRo.UI.UGUI.UGUIEventListener.Get(legalButton).onPointerClick += HandleLegalButtonClickEvent;
			elbeRo.UI.UGUI.UGUIEventListener.Get(logOutButton).onPointerClick += HandleLogOutButtonClickEvent;

			// Hide legal button and log out button
			if (legalButton.activeSelf)
			{
				legalButton.SetActive(false);
			}
			if (logOutButton.activeSelf)
			{
				logOutButton.SetActive(false);
			}
			// Hide restore transaction button per default
			if (restoreButton.activeSelf)
			{
				restoreButton.SetActive(false);
			}
		}

		public void Show()
		{
			// Restore transaction is only supported on Apple devices
			restoreButton.SetActive(Application.platform == RuntimePlatform.IPhonePlayer);

			this.ShowInternal();
		}

		protected override void UpdateDataInternal()
		{
			// Cache version
			versionText.text = RuntimePlayerSettings.BundleVersion;
			musicSlider.value = AudioManager.GetVolume(AudioManager.musicCategoryId, false);
			sfxSlider.value = AudioManager.GetVolume(AudioManager.sfxCategoryId, false);
			// can the player sign out?
			var logout = false;
			#if UNITY_ANDROID
			logout = AchievementsManager.Instance.IsAuthenticated;
			#endif
			logOutButton.SetActive(logout);
		}

		private void HandleLogOutButtonClickEvent(GameObject button)
		{
			#if UNITY_ANDROID
			// Sign out
			if (AchievementsManager.Instance.IsAuthenticated)
			{
				GooglePlayGames.PlayGamesPlatform.Instance.SignOut();
				// remove info from playerprefs
				PlayerPrefsManager.SetBool("GooglePlay.LogInAutomatically", false);

				// hide button
				logOutButton.SetActive(false);
			}
			#endif
		}

		#region UI Callback Methods

		private void HandleMusicSliderChangedEvent()
		{
			AudioManager.SetVolume(AudioManager.musicCategoryId, musicSlider.value);
		}

		private void HandleSfxSliderChangedEvent()
		{
			AudioManager.SetVolume(AudioManager.sfxCategoryId, sfxSlider.value);
		}

		private void HandleRestoreButtonClickEvent(GameObject button)
		{
			IAPManager.Instance.RestoreTransactions();
		}

		private void HandleLegalButtonClickEvent(GameObject button)
		{
			if (Localizer.Instance.CurrentLanguage.ContainsIgnoreCase("German"))
			{
				Application.OpenURL(germanLegalLink);
			}
			else
			{
				Application.OpenURL(englishLegalLink);
			}
		}

		#endregion
	}
}
