/*
 * Runs the in-game HUD. Awake wires the button clicks and makes one silent attempt to connect to
 * the store. While the HUD is enabled it also listens for network reachability changes and
 * finished purchases. Every frame it checks Escape and switches the daily-spin clock against the
 * spin effect. The shop button's visibility is recalculated from the IAP item database each time
 * the HUD is enabled and after every purchase. Going home tears down the player session behind the
 * shutter mask and returns to the main menu.
 */
using System;
using System.Collections.Generic;

using UnityEngine;
using UnityEngine.UI;

using elbeRo;
using elbeRo.Extensions;
using elbeRo.UI.Menu;
using elbeRo.UI.UGUI;

using PetHotel.Platform.IAP;
using PetHotel.GameLogic.Player;
using PetHotel.GameLogic.Missions;
using PetHotel.GameLogic.Items;
using PetHotel.GameLogic.World.Buildings;
using PetHotel.UI;
using PetHotel.UI.Dialogs;
using PetHotel.UI.Menus.HUD;

namespace PetHotel.UI.Menus.HUD
{
	[AddComponentMenu("PetHotel/UI/Menus/HUD/UI: HUD Menu")]
    public sealed class UIHUDMenu : AbstractPlayerMenu<UIHUDMenu>
    {
        [SerializeField, VerifyNotNull, Header("Buttons")]
        GameObject homeButton;
        [SerializeField, VerifyNotNull]
        GameObject optionsButton;
        [SerializeField, VerifyNotNull]
        GameObject cycleDayButton;
        [SerializeField, VerifyNotNull]
        GameObject iapButton;
        [SerializeField, VerifyNotNull, Header("Daily Spin")]
        GameObject dailySpinButton;
        [SerializeField, VerifyNotNull]
        Text dailySpinTimerText;
        [SerializeField, VerifyNotNull]
        GameObject clock;
        [SerializeField, VerifyNotNull]
        GameObject dailySpinEffect;
        [SerializeField, VerifyNotNull]
        CanvasGroup food;
        [SerializeField, VerifyNotNull]
        CanvasGroup treat;
        GoTweenConfig tween = new GoTweenConfig().floatProp("alpha", 1f, false).setIterations(1, GoLoopType.PingPong);

        protected override void Awake()
        {
            base.Awake();

            // These click handlers are attached once for the component's lifetime, unlike the
            // event subscriptions that OnEnable and OnDisable add and remove.
            UGUIEventListener.Get(homeButton).onPointerClick += HandleHomeButtonClickEvent;
            UGUIEventListener.Get(optionsButton).onPointerClick += HandleOptionsButtonClickEvent;
            UGUIEventListener.Get(cycleDayButton).onPointerClick += HandleCycleDayButtonClickEvent;
            UGUIEventListener.Get(dailySpinButton).onPointerClick += HandleDailySpinButtonClickEvent;
            UGUIEventListener.Get(iapButton).onPointerClick += HandleIAPButtonClickEvent;

            if (!IAPManager.Instance.IsConnected)
            {
                // Connecting dialogs are suppressed only around this automatic attempt, then
                // switched back on so later connection attempts can show them.
                IAPManager.Instance.ShowConnectingDialogs = false;
                IAPManager.Instance.TryConnect();
                IAPManager.Instance.ShowConnectingDialogs = true;
            }
        }

        protected override void OnEnable()
        {
            base.OnEnable();

            // Paired with the removals in OnDisable so a disabled HUD does not react, and repeated
            // enable cycles do not stack duplicate handlers.
            Singleton<EventSystem>.Instance.AddListener<NetworkReachabilityEvent>(HandleNetworkReachabilityEvent);
            IAPManager.Instance.OnPurchaseFinished += HandlePurchaseFinishedEvent;

            // Recheck on every enable, because purchases made while the HUD was disabled never
            // reached HandlePurchaseFinishedEvent here.
            UpdateIAP();
        }

        protected override void OnDisable()
        {
            base.OnDisable();
            Singleton<EventSystem>.Instance.RemoveListener<NetworkReachabilityEvent>(HandleNetworkReachabilityEvent);
            IAPManager.Instance.OnPurchaseFinished -= HandlePurchaseFinishedEvent;
        }

        void Update()
        {
            // Escape reuses the home button's click path with a null button, which the handler
            // ignores, but only when no dialog is open.
            if (Input.GetKeyDown(KeyCode.Escape) && !MenuManager.Instance.IsAnyDialogActive)
                UGUIEventListener.Get(homeButton).OnPointerClick(null);

            // Example: if the next spin is 90 seconds away, the clock shows and the effect hides;
            // below 1 second, or once the time has passed, the clock hides and the effect shows.
            TimeSpan remainingTime = LocalPlayer.Instance.Record.NextSpinTime - DateTime.Now;
            clock.gameObject.SetActive(remainingTime.TotalSeconds >= 1d);
            dailySpinEffect.SetActive(!clock.gameObject.activeSelf);
            // The countdown string is only built while the text is visible in the hierarchy.
            if (dailySpinTimerText.gameObject.activeInHierarchy)
                dailySpinTimerText.text = remainingTime.ToDynamicTimeString("D");
        }

        public void ShowItemCollect(ItemSettings item)
        {
            // Food is checked first, so an item with both components only updates the food
            // counter, and an item with neither changes nothing. A total of 3 held displays "x3".
            if (item.GetComponent<FoodComponent>())
            {
                FoodNumberText.text = "x" + LocalPlayer.Instance.GetNumberOfItems(item);
                FoodImage.ApplySprite(item.Image);
            }
            else if (item.GetComponent<TreatComponent>())
            {
                TreatNumberText.text = "x" + LocalPlayer.Instance.GetNumberOfItems(item);
                TreatImage.ApplySprite(item.Image);
            }
        }

        void UpdateIAP()
        {
            // Hide IAP button if there are no available IAP items.
            bool doShowIAPButton = false;

            // The loop stops at the first item that is shown in the shop and not yet purchased; an
            // empty database leaves the button hidden.
            foreach (var item in IAPItemDatabase.GetArrayOfItems())
            {
                if (item.DisplayInShop && !item.IsPurchased)
                {
                    doShowIAPButton = true;
                    break;
                }
            }

            iapButton.SetActive(doShowIAPButton);
        }

        #region Event handlers
        void HandleHomeButtonClickEvent(GameObject button)
        {
            // Input is turned off first so extra clicks during the shutter transition cannot start
            // a second shutdown.
            SetInteractable(false);

            MenuManager.Instance.DeactivateMenu(this);

            // Inside the callback, the player shuts down before the main menu is activated, and
            // the mask is hidden last.
            UIShutterMask.Instance.Show(null, () =>
                {
                    LocalPlayer.Instance.Shutdown();
                    MenuManager.Instance.ActivateMenu("MainMenu");
                    UIShutterMask.Instance.Hide();
                }, true);
        }

        void HandleCycleDayButtonClickEvent(GameObject button)
        {
            LocalPlayer.Instance.TryCycleDay();
        }

        void HandleOptionsButtonClickEvent(GameObject button)
        {
            UIOptionsDialog.Instance.Show();
        }

        void HandleDailySpinButtonClickEvent(GameObject button)
        {
            // This repeats the timer test: the dialog opens only once NextSpinTime has been
            // reached, and earlier clicks do nothing.
            if ((LocalPlayer.Instance.Record.NextSpinTime - DateTime.Now).TotalSeconds <= 0d)
            {
                UIDailySpinDialog.Instance.Show();
            }
        }

        void HandleIAPButtonClickEvent(GameObject button)
        {
            UIIAPShopDialog.Instance.Show(null, () =>
                {
                    // Dequeue empties the record's queue, so each new animal type is handled once.
                    // Types with a building add the first enclosure record that is both empty and
                    // unlocked.
                    var newTypes = LocalPlayer.Instance.Record.NewAnimalTypes;
                    var freeCages = new List<EnclosureRecord>();

                    while (newTypes.Count > 0)
                    {
                        BuildingController building;

                        if (BuildingManager.TryGetBuilding(newTypes.Dequeue(), out building))
                            freeCages.Add(building.Record.FindFirst(record => 
                                record.IsEmpty && record.IsUnlocked));
                    }

                    // Missions are started as a coroutine only when at least one cage was
                    // collected.
                    if (freeCages.Count > 0)
                    {
                        Coroutine.Create(Singleton<MissionManager>.Instance.StartMissions(
                            LocalPlayer.Instance, freeCages));
                    }
                });
        }

        void HandleNetworkReachabilityEvent(NetworkReachabilityEvent ev)
        {
            if (!IAPManager.Instance.IsConnected)
                IAPManager.Instance.TryConnect();
        }

        /// <summary>
        /// The arguments are ignored; any finished purchase, successful or not, rechecks the shop
        /// button.
        /// </summary>
        void HandlePurchaseFinishedEvent(bool success, string sku, bool restored)
        {
            UpdateIAP();
        }
        #endregion
    }
}
