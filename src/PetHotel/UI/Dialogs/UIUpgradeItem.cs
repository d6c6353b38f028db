using System;
using elbeRo;
using elbeRo.Extensions;
using PetHotel.Extensions;
using UnityEngine.UI;

namespace PetHotel.UI.Dialogs
{
    using GameLogic.Player;
    using GameLogic.World.Buildings;
    using GameLogic.World.Buildings.Statemachine;
    using UnityEngine;
    using elbeRo.UI.UGUI;
    using UnityEngine.EventSystems;

    /// <summary>
    /// The new UI for the upgrade item.
    /// </summary>
    [AddComponentMenu("PetHotel/UI/Dialogs/UI: UpgradeItem")]
    public sealed class UIUpgradeItem : CachedMonoBehaviour, IPointerClickHandler
    {
        #region Buttons

        /// <summary>
        /// The upgrade button.
        /// </summary>
        [VerifyNotNull]
        [SerializeField, Header("Buttons")]
        private GameObject upgradeButton;

        /// <summary>
        /// The purchase button.
        /// </summary>
        [VerifyNotNull]
        [SerializeField]
        private GameObject purchaseButton;

        #endregion

        #region Images

        /// <summary>
        /// The icon image.
        /// </summary>
        [VerifyNotNull]
        [SerializeField, Header("Images")]
        private Image iconImage;

        #endregion

        #region Texts

        /// <summary>
        /// The title text.
        /// </summary>
        [VerifyNotNull]
        [SerializeField, Header("Texts")]
        private Text titleText;

        /// <summary>
        /// The costs text.
        /// </summary>
        [VerifyNotNull]
        [SerializeField]
        private Text costsText;

        #endregion

        #region Unlocking
        
        /// <summary>
        /// The unlocked color.
        /// </summary>
        [SerializeField, Header("Unlocking")]
        private Color unlockedColor;

        /// <summary>
        /// The locked color.
        /// </summary>
        [SerializeField]
        private Color lockedColor;

        /// <summary>
        /// The upgrade color.
        /// </summary>
        [SerializeField]
        private Color upgradeColor;

        /// <summary>
        /// Background image.
        /// also used for glow effects.
        /// </summary>
        [VerifyNotNull]
        [SerializeField]
        private Image backgroundImage;

        /// <summary>
        /// the unlocked icon.
        /// </summary>
        [VerifyNotNull]
        [SerializeField]
        private GameObject unlocked;

        /// <summary>
        /// The locked icon.
        /// </summary>
        [VerifyNotNull]
        [SerializeField]
        private GameObject locked;

        #endregion

        #region Reward
        
        /// <summary>
        /// The reward item prefab
        /// </summary>
        [VerifyNotNull]
        [SerializeField, Header("Reward")]
        private GameObject rewardItemPrefab;

        /// <summary>
        /// The layout group holding the reward items.
        /// </summary>
        [VerifyNotNull]
        [SerializeField]
        private LayoutGroup rewardLayoutGroup;

        #endregion

        #region Sound

        /// <summary>
        /// The sound when purchasing.
        /// </summary>
        [VerifyNotNull]
        [SerializeField, Header("Sound")]
        private AudioObject purchaseSound;

        #endregion

        #region Upgrade Button

        /// <summary>
        /// Default button background.
        /// </summary>
        [VerifyNotNull]
        [SerializeField, Header("Upgrade Button State")]
        private Sprite defaultBackground;

        /// <summary>
        /// Disabled button background.
        /// </summary>
        [VerifyNotNull]
        [SerializeField]
        private Sprite disabledBackground;

        #endregion

        /// <summary>
        /// Gets the upgrade state.
        /// </summary>
        /// <value>The upgrade state.</value>
        public UpgradeState UpgradeState { get; private set; }

        /// <summary>
        /// Gets the building record.
        /// </summary>
        /// <value>The building record.</value>
        public BuildingRecord BuildingRecord { get; private set; }

        /// <summary>
        /// Gets the upgrade button.
        /// </summary>
        /// <value>The upgrade button.</value>
        public GameObject UpgradeButton
        {
            get { return this.upgradeButton; }
        }

        /// <summary>
        /// Awake this instance.
        /// </summary>
        protected override void Awake()
        {
            base.Awake();
            // Removing before adding keeps the handler registered exactly once, even if Awake runs
            // again on a pooled instance whose listener was not cleared.
            UGUIEventListener.Get(this.UpgradeButton).onPointerClick -= this.HandlePointerClickEvent;
            UGUIEventListener.Get(this.UpgradeButton).onPointerClick += this.HandlePointerClickEvent;
            // The prefab is a hidden template inside this item; it stays inactive so only the
            // clones created in UpdateData show up as rewards.
            this.rewardItemPrefab.SetActive(false);   
            this.purchaseButton.SetActive(false);
        }

        /// <summary>
        /// Updates the data of this item.
        /// </summary>
        /// <param name="buildingRecord">The building record.</param>
        /// <param name="upgradeState">The upgrade state.</param>
        public void UpdateData(BuildingRecord buildingRecord, UpgradeState upgradeState)
        {
            // Cache.
            this.UpgradeState = upgradeState;
            this.BuildingRecord = buildingRecord;

            // Costs.
            this.costsText.text = upgradeState.Costs.ToCredits();

            // Title.
            this.titleText.text = Localizer.Get(upgradeState.UpgradeName);

            // Upgrade button.
            this.UpgradeButton.SetActive(false);

            // Get record.
            var runtimeSettings = buildingRecord.GetRuntimeSettings();
            UpgradeStateRecord thisRecord;
            if (buildingRecord.TryGetUpgradeStateRecord(upgradeState, out thisRecord))
            {
                // Locked image.
                this.unlocked.SetActive(thisRecord.Unlocked);
                this.locked.SetActive(!thisRecord.Unlocked);

                // Background color.
                this.backgroundImage.color = thisRecord.Unlocked ? this.unlockedColor : this.lockedColor;

                // Walks the building's state graph upward from this state to find the nearest
                // other UpgradeState, which counts as its predecessor; the first upgrade has none
                // and keeps the plain locked or unlocked look.
                var previousState =
                    runtimeSettings.BreadthFirstBottomUp(upgradeState,
                            s => s is UpgradeState && s != upgradeState) as UpgradeState;

                // If this state has a predecessor.
                if (previousState)
                {
                    // Get the predecessors record.
                    UpgradeStateRecord previousRecord;
                    // With a known predecessor, its unlocked flag overrides the simpler colours
                    // set above: an item whose predecessor is unlocked but which is itself still
                    // locked is the next purchasable step.
                    if (buildingRecord.TryGetUpgradeStateRecord(previousState, out previousRecord))
                    {
                        // Show upgrade button, if the previous state is unlocked,
                        // but this one is not.
                        this.UpgradeButton.SetActive(previousRecord.Unlocked && !thisRecord.Unlocked);

                        // Backgroundcolor multiplier.
                        this.backgroundImage.color =
                            previousRecord.Unlocked && !thisRecord.Unlocked
                                ? this.upgradeColor
                                : thisRecord.Unlocked ? this.unlockedColor : this.lockedColor;

                        // Set lock icon.
                        this.locked.SetActive(!previousRecord.Unlocked && !thisRecord.Unlocked);
                    }
                }

            }

            // Parse rewards.
            var parsedDescription = Localizer.Get(upgradeState.UpgradeDescription);
            // Each line of the localized description becomes one reward row, so an empty
            // description still yields one empty row.
            var rewards = parsedDescription.Split('\n');

            // Update icon.
            this.iconImage.ApplySprite(upgradeState.Image);

            // Create rewards.
            this.rewardLayoutGroup.ClearItems<UIUpgradeRewardItem>();
            // Old rows are cleared first so that calling UpdateData again on the same item never
            // stacks rewards from an earlier state.
            for (int i = 0; i < rewards.Length; i++)
            {
                // create new instance.
                var go = GameObjectPool.Instantiate(this.rewardItemPrefab, this.rewardLayoutGroup.transform);
                // Clones of the inactive template arrive inactive and have to be switched on here.
                go.SetActive(true);
                go.GetComponent<UIUpgradeRewardItem>().UpdateData(rewards[i]);
            }

            // Set upgrade button state.
            var upgradeError = LocalPlayer.Instance.Record.CanUpgradeBuilding(this.BuildingRecord, this.UpgradeState);
            // The button only changes sprite when the purchase is not possible; it stays
            // clickable, and the click handler checks the same condition again.
            this.upgradeButton.GetComponent<Image>().ApplySprite(
                    upgradeError == UpgradeError.None
                            ? this.defaultBackground
                            : this.disabledBackground);
        }

        private void HandlePointerClickEvent(GameObject button)
        {
            // The check runs again on click because credits or unlocks may have changed since
            // UpdateData drew the button.
            var upgradeError = LocalPlayer.Instance.Record.CanUpgradeBuilding(this.BuildingRecord, this.UpgradeState);
            if (upgradeError != UpgradeError.None)
            {
                // A blocked purchase returns without sound or any other feedback.
                return;
            }

            // Sound.
            AudioManager.Play(this.purchaseSound);

            // Close upgrade dialog.
            UIUpgradeDialog.Instance.Hide(() =>
            {
                // Show confirm upgrade dialog.
                UILevelUpDialog.Instance.Show(this.BuildingRecord, this.UpgradeState);
            });
        }

        /// <summary>
        /// Called when this instance was returned to the pool.
        /// </summary>
        private void OnReturnedToPool()
        {
            // The click listener stays: Awake, which adds it, does not run again for a reused item.
            // Clear state.
            this.UpgradeState = null;
            // Both references are cleared so that a pooled item holds no building data until it
            // receives UpdateData again.
            this.BuildingRecord = null;
        }

        /// <summary>
        /// Raises the pointer click event.
        /// </summary>
        /// <param name="eventData">Event data.</param>
        public void OnPointerClick (PointerEventData eventData)
        {
        }
    }
}
