using System.IO;
using System.Runtime.Serialization.Json;
using elbeRo.Database;
using PetHotel.Events.Player;
using PetHotel.Events.Quests;
using PetHotel.GameLogic.Items;
using PetHotel.GameLogic.Missions;
using PetHotel.GameLogic.Quests;
using PetHotel.GameLogic.Quests.Goals;
using PetHotel.GameLogic.Quests.Records;
using PetHotel.Platform.IAP;
using UnityEngine;

namespace PetHotel.GameLogic.Player
{
    /// <summary>
    /// The player on this device. Load reads the save file under Application.persistentDataPath
    /// (or starts a new game) and starts the quests; Save and Shutdown save. In between,
    /// purchases the store reports unlock the buildings sold with them.
    /// </summary>
    public sealed class LocalPlayer : Singleton<LocalPlayer>, IPlayer
    {
        /// <summary>
        /// The file name of the save game.
        /// </summary>
        const string SaveFileName = "player.json";

        #region Properties

        /// <summary>
        /// True between Load and Shutdown.
        /// </summary>
        public bool IsInitialized
        {
            get; private set;
        }

        /// <summary>
        /// Null until the first Load.
        /// </summary>
        public PlayerRecord Record
        {
            get; private set;
        }

        /// <summary>
        /// Whether the player watched the last offered rewarded video.
        /// </summary>
        public bool WatchedRewardedVideo
        {
            get; set;
        }

        static string SavePath
        {
            get { return Path.Combine(Application.persistentDataPath, SaveFileName); }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Loads the save game or creates a new one, starts the quests, listens to the store's
        /// purchases and sends PlayerInitializedEvent.
        /// </summary>
        public void Load()
        {
            if (IsInitialized)
            {
                return;
            }

            Record = null;
            if (File.Exists(SavePath))
            {
                using (var stream = File.OpenRead(SavePath))
                {
                    Record = (PlayerRecord)new DataContractJsonSerializer(typeof(PlayerRecord)).ReadObject(stream);
                }
            }

            if (!Record)
            {
                Record = new PlayerRecord();
            }

            Record.Player = this;
            // Set before the quests start, since goals check it to decide whether a quest is valid.
            IsInitialized = true;

            QuestManager.Initialize(this);
            AbstractDatabase<QuestSettings> quests;
            if (Data.TryGetDatabase(out quests))
            {
                QuestManager.StartAllQuestChains(this);
            }

            if (IAPManager.Instance)
            {
                IAPManager.Instance.OnPurchaseFinished += HandlePurchaseFinished;
            }

            Singleton<EventSystem>.Instance.SendEvent<PlayerInitializedEvent>(e => { });
        }

        /// <summary>
        /// Stops the quests and the store listening and saves; the record stays readable
        /// afterwards.
        /// </summary>
        public void Shutdown()
        {
            if (!IsInitialized)
            {
                return;
            }

            QuestManager.Shutdown();
            if (IAPManager.Instance)
            {
                IAPManager.Instance.OnPurchaseFinished -= HandlePurchaseFinished;
            }
            Save();
            IsInitialized = false;
        }

        /// <summary>
        /// Writes the record to the save file. Does nothing before Load.
        /// </summary>
        public void Save()
        {
            if (!IsInitialized)
            {
                return;
            }

            Directory.CreateDirectory(Path.GetDirectoryName(SavePath));
            using (var stream = File.Create(SavePath))
            {
                new DataContractJsonSerializer(typeof(PlayerRecord)).WriteObject(stream, Record);
            }
        }

        /// <summary>
        /// Starts the next day: the day count goes up, the daily reward is paid (one
        /// PlayerRecordEvent names both), PlayerGoal progress (DayCycle) is reported and, from
        /// the next frame, the running missions end and new ones are offered. Does nothing before
        /// Load.
        /// </summary>
        public void TryCycleDay()
        {
            if (IsInitialized)
            {
                Record.Change(GameSettings.RewardPerDay, 1);
                QuestManager.ReportQuestProgress(QuestProgress.Create<PlayerGoal>(1)
                    .AddParameter("trigger", PlayerGoal.TriggerType.DayCycle));
                Coroutine.Create(Singleton<MissionManager>.Instance.FinishMissions(this));
            }
        }

        /// <summary>
        /// The number of the item the player owns; a reference item counts its target.
        /// </summary>
        public int GetNumberOfItems(ItemSettings item)
        {
            var id = item.Type == ItemType.Reference && item.Reference ? item.Reference.Id : item.Id;
            int count = 0;
            foreach (var record in Record.Items)
            {
                if (record.ItemSettingsId == id)
                {
                    count += record.Count;
                }
            }

            return count;
        }

        /// <summary>
        /// Collects the item and reports CollectibleGoal progress with the "item". A coin
        /// (CoinComponent) adds its count to the credits, a reference item its target's count
        /// times its own; any other item goes to the player's stock (a reference item is stored as
        /// its target). Returns the record of what was collected.
        /// </summary>
        public ItemRecord AddItem(ItemSettings item)
        {
            var added = new ItemRecord(item);
            if (item.GetComponent<CoinComponent>())
            {
                Record.Credits += item.Type == ItemType.Reference && item.Reference
                    ? item.Reference.Count * item.Count
                    : item.Count;
            }
            else
            {
                var owned = Record.Items.Find(r => r.ItemSettingsId == added.ItemSettingsId);
                if (owned != null)
                {
                    owned.Count += added.Count;
                }
                else
                {
                    Record.Items.Add(added);
                }
            }

            QuestManager.ReportQuestProgress(QuestProgress.Create<CollectibleGoal>(1).AddParameter("item", item));
            return added;
        }

        /// <summary>
        /// Takes one of the item from the player's stock (a reference item counts as its
        /// target); false when the player has none.
        /// </summary>
        public bool TryUseItem(ItemSettings item)
        {
            var id = new ItemRecord(item).ItemSettingsId;
            var owned = Record.Items.Find(r => r.ItemSettingsId == id);
            if (owned == null)
            {
                return false;
            }

            if (--owned.Count <= 0)
            {
                Record.Items.Remove(owned);
            }

            return true;
        }

        /// <summary>
        /// Adds the quest, gives it a controller and sends QuestStarted; false when the player
        /// already has it.
        /// </summary>
        public bool AcceptQuest(QuestRecord quest)
        {
            if (Record.Quests.Contains(quest))
            {
                return false;
            }

            Record.Quests.Add(quest);
            QuestManager.AddQuest(quest);
            Singleton<EventSystem>.Instance.SendEvent<QuestStarted>(e => e.Quest = quest);
            return true;
        }

        /// <summary>
        /// A successful purchase unlocks each of the player's locked buildings sold with the sku
        /// (BuildingUnlockEvent) and queues its animal type for its first missions.
        /// </summary>
        void HandlePurchaseFinished(bool success, string sku, bool restored)
        {
            foreach (var building in Record.Buildings)
            {
                var item = building.Settings ? building.Settings.IAPItem : null;
                if (success && !building.IsUnlocked && item && item.Id == sku)
                {
                    building.IsUnlocked = true;
                    Record.NewAnimalTypes.Enqueue(building.Settings.AnimalType);
                }
            }
        }

        #endregion
    }
}
