using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using PetHotel.Events.Player;
using PetHotel.GameLogic.Animals;
using PetHotel.GameLogic.Items;
using PetHotel.GameLogic.Quests;
using PetHotel.GameLogic.Quests.Goals;
using PetHotel.GameLogic.Quests.Records;
using PetHotel.GameLogic.World.Buildings;
using PetHotel.GameLogic.World.Buildings.Statemachine;
using UnityEngine;

namespace PetHotel.GameLogic.Player
{
    /// <summary>
    /// The save game of a player: credits, days, quests, buildings, items and the daily spin time.
    /// </summary>
    [Serializable]
    [DataContract]
    public sealed class PlayerRecord
    {
        #region Exposed

        [DataMember]
        [SerializeField]
        private int credits;

        /// <summary>
        /// A new game starts on day 1.
        /// </summary>
        [DataMember]
        [SerializeField]
        private int days = 1;

        [DataMember]
        [SerializeField]
        private List<QuestRecord> quests = new List<QuestRecord>();

        [DataMember]
        [SerializeField]
        private List<BuildingRecord> buildings = new List<BuildingRecord>();

        [DataMember]
        [SerializeField]
        private List<ItemRecord> items = new List<ItemRecord>();

        /// <summary>
        /// A new game may spin at once.
        /// </summary>
        [DataMember]
        [SerializeField]
        private DateTime nextSpinTime = DateTime.Now;

        #endregion

        #region Fields

        [NonSerialized]
        [IgnoreDataMember]
        private Queue<AnimalType> newAnimalTypes;

        #endregion

        #region Properties

        /// <summary>
        /// The player this record belongs to, named in the change events; not saved.
        /// </summary>
        [IgnoreDataMember]
        public IPlayer Player
        {
            get; set;
        }

        /// <summary>
        /// Setting a new value sends a PlayerRecordEvent (Credits) and reports PlayerGoal progress
        /// (AddCredits or RemoveCredits).
        /// </summary>
        [IgnoreDataMember]
        public int Credits
        {
            get { return credits; }
            set { Change(value - credits, 0); }
        }

        [IgnoreDataMember]
        public int Days
        {
            get { return days; }
        }

        [IgnoreDataMember]
        public List<QuestRecord> Quests
        {
            get { return quests; }
        }

        [IgnoreDataMember]
        public List<BuildingRecord> Buildings
        {
            get { return buildings; }
        }

        /// <summary>
        /// The items the player owns; a reference item is stored as its target.
        /// </summary>
        [IgnoreDataMember]
        public List<ItemRecord> Items
        {
            get { return items; }
        }

        /// <summary>
        /// When the daily spin is available again.
        /// </summary>
        [IgnoreDataMember]
        public DateTime NextSpinTime
        {
            get { return nextSpinTime; }
            set { nextSpinTime = value; }
        }

        /// <summary>
        /// Animal types unlocked by purchases that still wait for their first missions; not saved.
        /// </summary>
        [IgnoreDataMember]
        public Queue<AnimalType> NewAnimalTypes
        {
            get
            {
                if (newAnimalTypes == null)
                {
                    newAnimalTypes = new Queue<AnimalType>();
                }

                return newAnimalTypes;
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// True when the player has a quest not seen yet.
        /// </summary>
        public bool HasNewQuests()
        {
            return quests.Exists(q => q.IsNew);
        }

        /// <summary>
        /// True when the player has a quest with all goals finished.
        /// </summary>
        public bool HasSucceededQuests()
        {
            return quests.Exists(q => q.GetIsSucceeded());
        }

        /// <summary>
        /// Tells whether the player can buy the upgrade for the building now, or why not.
        /// </summary>
        public UpgradeError CanUpgradeBuilding(BuildingRecord building, UpgradeState upgrade)
        {
            if (!building.IsUnlocked)
            {
                return UpgradeError.BuildingLocked;
            }

            if (building.IsUpgradeUnlocked(upgrade))
            {
                return UpgradeError.AlreadyUnlocked;
            }

            if (!building.CanBeUpgraded(upgrade))
            {
                return UpgradeError.PreviousUpgradeLocked;
            }

            return credits < upgrade.Costs ? UpgradeError.NotEnoughCredits : UpgradeError.None;
        }

        /// <summary>
        /// Takes the amount from the credits, like lowering Credits.
        /// </summary>
        public void RemoveCredits(int amount)
        {
            Change(-amount, 0);
        }

        /// <summary>
        /// Adds the credits and days and sends one PlayerRecordEvent that names what changed;
        /// a credit change also reports PlayerGoal progress.
        /// </summary>
        public void Change(int creditsDelta, int daysDelta)
        {
            PlayerRecordEvent.RecordChangeType type = 0;

            if (creditsDelta != 0)
            {
                credits += creditsDelta;
                type |= PlayerRecordEvent.RecordChangeType.Credits;
            }

            if (daysDelta != 0)
            {
                days += daysDelta;
                type |= PlayerRecordEvent.RecordChangeType.Days;
            }

            if (type != 0)
            {
                Singleton<EventSystem>.Instance.SendEvent<PlayerRecordEvent>(e =>
                {
                    e.Player = Player;
                    e.Type = type;
                });
            }

            if (creditsDelta != 0)
            {
                QuestManager.ReportQuestProgress(QuestProgress.Create<PlayerGoal>(1).AddParameter("trigger",
                    creditsDelta > 0 ? PlayerGoal.TriggerType.AddCredits : PlayerGoal.TriggerType.RemoveCredits));
            }
        }

        /// <summary>
        /// True when the record is not null.
        /// </summary>
        public static implicit operator bool(PlayerRecord obj)
        {
            return !(obj == null);
        }

        #endregion
    }
}
