/*
 * Runs the title screen shown before play. Awake wires the buttons and sets the achievements icon,
 * subscribing to authentication so the icon can be set again later. It also makes one silent store
 * connection attempt, configures cross-promotion and then hides the more-games and achievements
 * buttons. Play hides this menu behind the shutter mask, activates the HUD and loads the player.
 * While the menu is enabled it retries the store connection on network changes, and on a device
 * Escape sends the app to the background instead of quitting.
 */
using System;

using UnityEngine;
using UnityEngine.UI;

using elbeRo;
using elbeRo.Attributes;
using elbeRo.Extensions;
using elbeRo.UI.UGUI;
using elbeRo.UI.Menu;
using elbeRo.Social;
using CrossPromo;

using PetHotel.Platform;
using PetHotel.Platform.IAP;
using PetHotel.GameLogic.Player;
using PetHotel.UI;
using PetHotel.UI.Dialogs;
using PetHotel.UI.Menus;
using PetHotel.Platform.Social.Achievements;


namespace PetHotel.UI.Menus.MainMenu
{
	[AddComponentMenu("PetHotel/UI/Menus/MainMenu/UI: MainMenu")]
	public sealed class UIMainMenu : AbstractMenuSingleton<UIMainMenu>
    {
        [SerializeField, VerifyNotNull, Header("Buttons")]
        GameObject playButton;
        [SerializeField, VerifyNotNull]
        GameObject optionsButton;
		[SerializeField, VerifyNotNull]
		GameObject achievementsButton;
        [SerializeField, VerifyNotNull]
        GameObject iapButton;
		[SerializeField, VerifyNotNull]
		GameObject moreGameButton;
		
		[SerializeField, VerifyNotNull, Header("Achievements")]
		Image achievementsButtonIcon;
        [SerializeField, VerifyNotNull, Preview(typeof(Sprite))]
		Sprite gameServicesIcon;
        [SerializeField, VerifyNotNull, Preview(typeof(Sprite))]
		Sprite gameCenterIcon;
        [SerializeField, VerifyNotNull, Preview(typeof(Sprite))]
		Sprite gameCircleIcon;
        [SerializeField, VerifyNotNull, Preview(typeof(Sprite))]
		Sprite defaultAchievementsIcon;
        
		/// <summary>
		/// These fonts are handed to the cross-promotion overlay in InitCrossPromo.
		/// </summary>
		[SerializeField, VerifyNotNull, Header("CorssPromo")]
		Font fontNormal;
        [SerializeField, VerifyNotNull]
		Font fontBold;
        [SerializeField, VerifyNotNull]
		Font fontCounter;


		protected override void Awake()
        {
            base.Awake();

            // Each handler logs its button name through Tracking before acting.
            UGUIEventListener.Get(playButton).onPointerClick += HandlePlayButtonClickEvent;
			UGUIEventListener.Get(achievementsButton).onPointerClick += HandleAchievementsButtonClickEvent;
            UGUIEventListener.Get(optionsButton).onPointerClick += HandleOptionsButtonClickEvent;
            UGUIEventListener.Get(iapButton).onPointerClick += HandleIAPButtonClickEvent;
			UGUIEventListener.Get(moreGameButton).onPointerClick += HandleMoreGamesButtonClickEvent;

			// This subscription is made in Awake and is not removed anywhere in this class.
			AchievementsManager.OnAuthenticated += HandleAchievementsAuthenticationEvent;

			// First set the achievements icon to the generic version.
			achievementsButtonIcon.ApplySprite(gameServicesIcon);
			
			// If the player is authenticated, this event function won't be called in time to set the correct icon.
			if (AchievementsManager.Instance.IsAuthenticated) HandleAchievementsAuthenticationEvent();
			
			// Try to connect to the store.
			if (!IAPManager.Instance.IsConnected)
			{
				// The connecting dialogs stay hidden only for this automatic attempt and are
				// re-enabled immediately after it.
				IAPManager.Instance.ShowConnectingDialogs = false;
				IAPManager.Instance.TryConnect();
				IAPManager.Instance.ShowConnectingDialogs = true;
			}
			
            // Cross-promotion is initialised even though the more-games button is hidden just
            // below; hiding only changes visibility, and the click handler stays attached.
            InitCrossPromo();
			
			// hide for future release
            if(moreGameButton.activeSelf)
                moreGameButton.SetActive(false);

            if(achievementsButton.activeSelf)
                achievementsButton.SetActive(false);
            
        }

        protected override void OnEnable()
        {
            base.OnEnable();

            Singleton<EventSystem>.Instance.AddListener<NetworkReachabilityEvent>(
                HandleNetworkReachabilityEvent);
        }

        /// <summary>
        /// Removes the reachability listener added in OnEnable, so a hidden menu stops retrying the
        /// store.
        /// </summary>
        void OnDisable()
        {
            Singleton<EventSystem>.Instance.RemoveListener<NetworkReachabilityEvent>(
                HandleNetworkReachabilityEvent);
        }
        
        void Update()
        {
            // Escape is handled only outside the editor, because AndroidJavaClass needs a device
            // player. It is also skipped while a dialog or the cross-promotion overlay is showing.
            if (Input.GetKeyDown(KeyCode.Escape) && !Application.isEditor &&  
                !MenuManager.Instance.IsAnyDialogActive && 
                !CrossPromo.CrossPromo.IsVisible)
            {
                // Fetches the current activity from UnityPlayer's static field and calls
                // moveTaskToBack(true), which backgrounds the app instead of closing it.
                AndroidJavaClass unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
                AndroidJavaObject currentActivity = unityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
                currentActivity.Call<bool>("moveTaskToBack", true);
            }  
        }

        #region Event handlers
        void HandlePlayButtonClickEvent(GameObject button)
        {
		    Tracking.LogStartscreenButtonEvent("Play");
			// Input is disabled before the transition so a second Play click cannot queue another
			// load.
			SetInteractable(false);
			
			UIShutterMask.Instance.Show(null, () =>
                {
                    // Order inside the callback: remove the main menu at once, activate the HUD,
                    // hide the mask, then load the player.
                    MenuManager.Instance.DeactivateMenuImmediately("MainMenu");
                    MenuManager.Instance.ActivateMenu("HUD");

                    UIShutterMask.Instance.Hide();

                    LocalPlayer.Instance.Load();
                }, true);
        }
		
		/**
		 * Callback for achievements button.
		 */
		void HandleAchievementsButtonClickEvent(GameObject button)
        {
		    Tracking.LogStartscreenButtonEvent("Achievements");
            // If already authenticated, the overlay opens directly. Otherwise, after a successful
            // initialisation, pending and then all achievements are checked before the overlay
            // opens; a failed initialisation shows nothing.
            if (AchievementsManager.Instance.IsAuthenticated)
            {
                AchievementsManager.Instance.ShowDefaultAchievementsOverlay(true);
            }
            else
            {
                AchievementsManager.Instance.Initialize(success => 
				{
				    if (success)
                    {
                        AchievementsManager.Instance.CheckPendingAchievements();
					    AchievementsManager.Instance.CheckAllAchievements();
                        AchievementsManager.Instance.ShowDefaultAchievementsOverlay(true);
                    }
				});
            }
        }

        void HandleOptionsButtonClickEvent(GameObject button)
        {
		    Tracking.LogStartscreenButtonEvent("Options");
            UIOptionsDialog.Instance.Show();
        }

        void HandleIAPButtonClickEvent(GameObject button)
        {
		    Tracking.LogStartscreenButtonEvent("Shop");
            UIIAPShopDialog.Instance.Show();
            // After the shop dialog opens, the static Java method checkPay is called with the
            // string "checkPay" on every shop click.
            AndroidJavaClass unityPlayer = new AndroidJavaClass("com.ting.PetHotel");
            unityPlayer.CallStatic("checkPay", "checkPay");
        }

        void HandleMoreGamesButtonClickEvent(GameObject button)
        {
		    Tracking.LogStartscreenButtonEvent("More Games");
            CrossPromo.CrossPromo.SetState(State.FULL);
        }
		
        void HandleNetworkReachabilityEvent(NetworkReachabilityEvent ev)
        {
            if (!IAPManager.Instance.IsConnected)
                IAPManager.Instance.TryConnect();
        }
		
		/**
		 * Event handler for authentication events, this sets the social icon.
		 */
		void HandleAchievementsAuthenticationEvent()
		{
			// Reached directly from Awake when already authenticated, and otherwise through
			// OnAuthenticated.
			achievementsButtonIcon.ApplySprite(gameServicesIcon);
		}
        #endregion

        void InitCrossPromo()
        {
            CrossPromo.Options newOptions = new CrossPromo.Options();

            // The platform is fixed to Android, matching the Android-only Java calls elsewhere in
            // this class.
            newOptions.platform = CrossPromo.PlatformID.ANDROID;
            newOptions.id = "YOUR_CROSSPROMO_APP_ID";
            // The language and all overlay texts come from Localizer keys, so they follow the
            // current localisation.
            newOptions.language = Localizer.Get("CultureInfo");
            newOptions.parentalMode = false;

            newOptions.textStartButton = Localizer.Get("MoreGames");
            newOptions.textTitleBanner = Localizer.Get("MoreGames.Headline");
            newOptions.textParentPopup = Localizer.Get("ParentalGate.Text");
            newOptions.textParentButton = Localizer.Get("ParentalGate.Continue");

            // Bold and counter fonts style the start button and the title banner; the parental
            // popup uses the normal font.
            newOptions.fontStartButton = fontBold;
            newOptions.fontStartButtonCounter = fontCounter;

            newOptions.fontParentPopup = fontNormal;
            newOptions.fontParentButton = fontNormal;
            newOptions.fontParentCounter = fontCounter;

            newOptions.fontTitleBanner = fontBold;

            newOptions.setCanvasOrder = true;
            newOptions.canvasOrderFull = 2; // dialog canvas
            newOptions.canvasOrderStandard = 0; // hud
            newOptions.refreshInterval = 300.0f;

            newOptions.urlFacebookBrowser = "https://www.facebook.com/examplestudio/";
            newOptions.urlFacebookApp = "fb://profile/YOUR_FACEBOOK_PAGE_ID";

            // The overlay's save file lives under persistentDataPath.
            newOptions.pathSaveFile = Application.persistentDataPath + "/crosspromo.sav";

            // The overlay is initialised and then set to hidden, so it only appears when the
            // more-games handler sets it to FULL.
            CrossPromo.CrossPromo.Init(newOptions);
            CrossPromo.CrossPromo.SetState(State.HIDDEN);
        }        
    }
}
