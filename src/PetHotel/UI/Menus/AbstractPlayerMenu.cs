using elbeRo;
using elbeRo.Extensions;
using PetHotel.Extensions;

namespace PetHotel.UI.Menus
{
    using UnityEngine;
    using GameLogic.Player;
    using Events.Player;
    using UnityEngine.UI;
    using elbeRo.UI.UGUI;
    using Dialogs;
    using Events.Quests;
    using GameLogic.Items;

    /// <summary>
    /// Base menu that displays the local player's data and quest state.
    /// </summary>
    /// <typeparam name="T"></typeparam>
    public abstract class AbstractPlayerMenu<T> : AbstractMenuSingleton<T>
            where T : elbeRo.UI.Menu.Menu
    {
        #region Quest Data

        /// <summary>
        /// Indicates the presence of succeeded quests.
        /// </summary>
        [VerifyNotNull]
        [SerializeField, Header("Quest Data")]
        private GameObject questSucceededIndicator;

        /// <summary>
        /// Indicates the presence of unread quests.
        /// </summary>
        [VerifyNotNull]
        [SerializeField]
        private GameObject newQuestIndicator;
        
        /// <summary>
        /// The quest button.
        /// </summary>
        [SerializeField, VerifyNotNull]
        private GameObject questButton;

        #endregion

        #region Player Data

        /// <summary>
        /// Shows the player's day count as a plain number.
        /// </summary>
        [SerializeField, VerifyNotNull, Header("Player Data")]
        private Text daysText;

        /// <summary>
        /// Credits text.
        /// </summary>
        [VerifyNotNull]
        [SerializeField]
        private Text creditsText;

        /// <summary>
        /// Treat number text.
        /// </summary>
        [SerializeField, VerifyNotNull]
        private Text treatNumberText;

        /// <summary>
        /// Food number text.
        /// </summary>
        [SerializeField, VerifyNotNull]
        private Text foodNumberText;

        #endregion

        #region Sounds

        /// <summary>
        /// Plays when the quest changed and a new one was started.
        /// </summary>
        [SerializeField, VerifyNotNull, Header("Sounds")]
        private AudioObject questChangedSound;

        /// <summary>
        /// Plays when the quest is completed.
        /// </summary>
        [SerializeField]
        [VerifyNotNull]
        private AudioObject questSucceededSound;

        /// <summary>
        /// Plays when a new quest is started.
        /// </summary>
        [VerifyNotNull]
        [SerializeField]
        private AudioObject questStartedSound;

        #endregion

        #region Effects

        /// <summary>
        /// Plays when a quest changed.
        /// </summary>
        [VerifyNotNull]
        [SerializeField, Header("Effects")]
        private ParticleSystem questChangedEffect;

        /// <summary>
        /// Emits particles when a quest succeeded.
        /// </summary>
        [VerifyNotNull]
        [SerializeField]
        private ParticleSystem questSucceededEffect;

        /// <summary>
        /// Emits particles when a quest was started.
        /// </summary>
        [VerifyNotNull]
        [SerializeField]
        private ParticleSystem questStartedEffect;
        
        /// <summary>
        /// Emits particles when credits changed.
        /// </summary>
        [SerializeField, VerifyNotNull]
        private ParticleSystem creditsChangedEffect;

        #endregion

        /// <summary>
        /// Food image.
        /// </summary>
        [SerializeField, VerifyNotNull, Header("Images")]
        private Image foodImage;

        /// <summary>
        /// Treat image.
        /// </summary>
        [SerializeField, VerifyNotNull]
        private Image treatImage;

        /// <summary>
        /// Gets or sets the currentCredits.
        /// </summary>
        /// <value>
        /// The currentCredits.
        /// </value>
        public int CurrentCredits
        {
            get { return this.lastCredits; }
            set
            {
                // Only the displayed value is stored here; the authoritative credits live in the
                // player record.
                this.lastCredits = value;
                if (this.creditsText)
                {
                    this.creditsText.text = value.ToCredits();
                }
            }
        }

        /// <summary>
        /// The last handled data of credits.
        /// </summary>
        private int lastCredits; 

        /// <summary>
        /// Gets the coins display.
        /// </summary>
        /// <value>
        /// The coins display.
        /// </value>
        public RectTransform CoinsDisplay
        {
            // The credits effect sits on the coins display, so its RectTransform serves as the
            // coin display's position.
            get { return this.creditsChangedEffect.GetComponent<RectTransform>(); }
        }

        /// <summary>
        /// Gets or sets the treat image.
        /// </summary>
        /// <value>
        /// The treat image.
        /// </value>
        public Image TreatImage
        {
            get { return this.treatImage; }
            set { this.treatImage = value; }
        }

        /// <summary>
        /// Gets the food image.
        /// </summary>
        /// <value>
        /// The food image.
        /// </value>
        public Image FoodImage
        {
            get { return this.foodImage; }
        }

        /// <summary>
        /// Gets the treat number text.
        /// </summary>
        /// <value>
        /// The treat number text.
        /// </value>
        public Text TreatNumberText
        {
            get { return this.treatNumberText; }
        }

        /// <summary>
        /// Gets the food number text.
        /// </summary>
        /// <value>
        /// The food number text.
        /// </value>
        public Text FoodNumberText
        {
            get { return this.foodNumberText; }
        }

        /// <summary>
        /// Awake this instance.
        /// </summary>
        protected override void Awake()
        {
            base.Awake();
            // The quest button is wired once in Awake, unlike the event-system listeners, which
            // follow OnEnable and OnDisable.
            UGUIEventListener.Get(this.questButton).onPointerClick += this.HandleQuestButtonClickEvent;
        }

        /// <summary>
        /// OnEnable is called when the object becomes enabled and active.
        /// </summary>
        protected override void OnEnable()
        {
            base.OnEnable();

            // Listens to player updates.
            Singleton<EventSystem>.Instance.AddListener<PlayerRecordEvent>(this.HandlePlayerRecordEvent);
            Singleton<EventSystem>.Instance.AddListener<QuestStarted>(this.HandleQuestStartedEvent);
            Singleton<EventSystem>.Instance.AddListener<QuestChangedEvent>(this.HandleQuestChangedEvent);
            Singleton<EventSystem>.Instance.AddListener<QuestSucceeded>(this.HandleQuestSucceededEvent);
            Singleton<EventSystem>.Instance.AddListener<PlayerInitializedEvent>(this.HandlePlayerInitializedEvent);

            // Update indicator when quests are enabled again.
            this.newQuestIndicator.SetActive(LocalPlayer.Instance.Record && LocalPlayer.Instance.Record.HasNewQuests());
            this.questSucceededIndicator.SetActive(LocalPlayer.Instance.Record && LocalPlayer.Instance.Record.HasSucceededQuests());

            // Initial texts.
            this.UpdateAllProperties();
        }

        /// <summary>
        /// OnDisable is called when the behaviour becomes disabled () or inactive.
        /// </summary>
        protected virtual void OnDisable()
        {
            // Unregister data events.
            Singleton<EventSystem>.Instance.RemoveListener<QuestSucceeded>(this.HandleQuestSucceededEvent);
            Singleton<EventSystem>.Instance.RemoveListener<QuestStarted>(this.HandleQuestStartedEvent);
            Singleton<EventSystem>.Instance.RemoveListener<QuestChangedEvent>(this.HandleQuestChangedEvent);
            Singleton<EventSystem>.Instance.RemoveListener<PlayerRecordEvent>(this.HandlePlayerRecordEvent);
            Singleton<EventSystem>.Instance.RemoveListener<PlayerInitializedEvent>(this.HandlePlayerInitializedEvent);
        }

        /// <summary>
        /// Updates the texts state.
        /// </summary>
        protected void UpdateAllProperties()
        {
            if (LocalPlayer.Instance.IsInitialized)
            {
                this.CurrentCredits = LocalPlayer.Instance.Record.Credits;
                this.daysText.text = LocalPlayer.Instance.Record.Days.ToString();
            }
        }

        /// <summary>
        /// Called when a new string has been localized.
        /// This is a message only and not used as EventSystem event.
        /// </summary>
        /// <param name="localizer">Localizer.</param>
        private void OnLocalize(Localizer localizer)
        {
            // Unity sends this message by name, so it has no callers in code; redrawing keeps the
            // texts current after a language change.
            this.UpdateAllProperties();
        }

        /// <summary>
        /// Saves the player when the application goes to the background while the menu shows.
        /// </summary>
        private void OnApplicationPause(bool paused)
        {
            if (paused)
            {
                LocalPlayer.Instance.Save();
            }
        }

        /// <summary>
        /// Saves the player when the application quits while the menu shows.
        /// </summary>
        protected override void OnApplicationQuit()
        {
            base.OnApplicationQuit();
            LocalPlayer.Instance.Save();
        }

        #region Player Record Event Handler

        /// <summary>
        /// At most one credit count-up runs at a time; a newer change stops the old one and starts
        /// counting from the last shown value.
        /// </summary>
        private global::Coroutine countCreditsCoroutine;
        
        /// <summary>
        /// Handles the player record event.
        /// </summary>
        /// <param name="event">Event.</param>
        protected virtual void HandlePlayerRecordEvent(PlayerRecordEvent @event)
        {
            if (@event.Player == LocalPlayer.Instance)
            {
                // Type is a set of flags, so one event can update both credits and days.
                if ((@event.Type & PlayerRecordEvent.RecordChangeType.Credits) == PlayerRecordEvent.RecordChangeType.Credits)
                {
                    if (this.countCreditsCoroutine != null)
                    {
                        this.countCreditsCoroutine.KillCoroutine();
                        this.countCreditsCoroutine = null;
                    }

                    // Start coroutine.
                    this.countCreditsCoroutine = CounterTools.StartCountUpTime(this.lastCredits,
                            @event.Player.Record.Credits,
                            2f,
                            0f,
                            i =>
                            {
                                this.CurrentCredits = i;
                            });
                }

                if ((@event.Type & PlayerRecordEvent.RecordChangeType.Days) == PlayerRecordEvent.RecordChangeType.Days)
                {
                    this.daysText.text = @event.Player.Record.Days.ToString();
                }
            }
        }

        private void HandlePlayerInitializedEvent(PlayerInitializedEvent @event)
        {
            this.UpdateAllProperties();
            // Unlike OnEnable, there is no null check here, because the record exists once the
            // initialized event fires.
            this.newQuestIndicator.SetActive(LocalPlayer.Instance.Record.HasNewQuests());
            this.questSucceededIndicator.SetActive(LocalPlayer.Instance.Record.HasSucceededQuests());
        }

        #endregion

        private void HandleQuestButtonClickEvent(GameObject button)
        {
            UIQuestsDialog.Instance.Show();
        }

        /// <summary>
        /// Handles a quest started event.
        /// </summary>
        /// <param name="event">The event.</param>
        private void HandleQuestStartedEvent(QuestStarted @event)
        {
            // The new-quest indicator shows whether any quest is still unread, not only the one
            // just started.
            this.newQuestIndicator.SetActive(LocalPlayer.Instance.Record.HasNewQuests());
            this.questStartedEffect.Emit(1);
            AudioManager.Play(this.questStartedSound);
        }

        /// <summary>
        /// Handles a quest completed event.
        /// </summary>
        /// <param name="event">The event.</param>
        private void HandleQuestSucceededEvent(QuestSucceeded @event)
        {
            this.questSucceededIndicator.SetActive(LocalPlayer.Instance.Record.HasSucceededQuests());
            this.questSucceededEffect.Emit(1);
            AudioManager.Play(this.questSucceededSound);
        }

        /// <summary>
        /// Handles a quest changed event.
        /// </summary>
        /// <param name="event">The event.</param>
        private void HandleQuestChangedEvent(QuestChangedEvent @event)
        {
            this.questSucceededIndicator.SetActive(LocalPlayer.Instance.Record.HasSucceededQuests());
            this.newQuestIndicator.SetActive(LocalPlayer.Instance.Record.HasNewQuests());
            // A quest change can both add unread quests and finish some, so both indicators are
            // recomputed.
            this.questChangedEffect.PlayOneShot();
            AudioManager.Play(this.questChangedSound);
        }

        public void HighlightCollect(ItemRecord itemRecord)
        {
            // Only items that carry a CoinComponent trigger a highlight; other collected items are
            // ignored here.
            if (itemRecord.ItemSettings.GetComponent<CoinComponent>())
            {
                // Coins are being collected, in this case highlight coin display.
                this.HighlightCoinDisplay();
            }
        }

        public void HighlightCoinDisplay()
        {
            creditsChangedEffect.Emit(1);
        }
    }
}
