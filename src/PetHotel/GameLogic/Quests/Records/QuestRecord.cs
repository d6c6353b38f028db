using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using elbeRo.Database;
using PetHotel.GameLogic.Quests.Goals;
using UnityEngine;

namespace PetHotel.GameLogic.Quests.Records
{
    /// <summary>
    /// Save data of one accepted quest: which quest it is, whether the player has seen it and the
    /// progress of each of its goals.
    /// </summary>
    [Serializable]
    [DataContract]
    public sealed class QuestRecord
    {
        #region Exposed

        /// <summary>
        /// The id of the quest settings.
        /// </summary>
        [DataMember]
        [SerializeField]
        private string questSettingsId;

        /// <summary>
        /// True until the player has seen the quest.
        /// </summary>
        [DataMember]
        [SerializeField]
        private bool isNew;

        /// <summary>
        /// One record per goal that has been asked for.
        /// </summary>
        [DataMember]
        [SerializeField]
        private List<QuestGoalRecord> goals;

        #endregion

        #region Fields

        [NonSerialized]
        [IgnoreDataMember]
        private QuestSettings cachedSettings;

        #endregion

        #region Constructors

        /// <summary>
        /// A new quest starts unseen and without goal progress.
        /// </summary>
        public QuestRecord(QuestSettings quest)
        {
            questSettingsId = quest.Id;
            cachedSettings = quest;
            isNew = true;
            goals = new List<QuestGoalRecord>();
        }

        #endregion

        #region Properties

        /// <summary>
        /// The controller running this quest; not saved, set while the quest is active.
        /// </summary>
        [IgnoreDataMember]
        public QuestController Controller
        {
            get; set;
        }

        /// <summary>
        /// The quest settings, looked up by id after loading; null when the id is unknown.
        /// </summary>
        [IgnoreDataMember]
        public QuestSettings Settings
        {
            get
            {
                if (cachedSettings == null)
                {
                    Data.TryGetAsset<QuestSettings>(questSettingsId, out cachedSettings);
                }

                return cachedSettings;
            }
        }

        /// <summary>
        /// True until the player has seen the quest; the quest display clears it.
        /// </summary>
        [IgnoreDataMember]
        public bool IsNew
        {
            get { return isNew; }
            set { isNew = value; }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Returns the saved record of the goal, linked to the goal, or creates and keeps a new one.
        /// </summary>
        public QuestGoalRecord CreateOrLoadGoalRecord(AbstractQuestGoal goal)
        {
            for (int i = 0; i < goals.Count; i++)
            {
                if (goals[i].GoalId == goal.Id)
                {
                    goals[i].Goal = goal;
                    return goals[i];
                }
            }

            var record = goal.CreateRecord(this);
            goals.Add(record);
            return record;
        }

        /// <summary>
        /// True when every goal of the quest is finished; null goal entries are skipped, so a
        /// quest without goals counts as succeeded.
        /// </summary>
        public bool GetIsSucceeded()
        {
            var settingsGoals = Settings.Goals;
            for (int i = 0; i < settingsGoals.Count; i++)
            {
                if (settingsGoals[i] && !CreateOrLoadGoalRecord(settingsGoals[i]).GetIsFinished())
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// True when the record is not null.
        /// </summary>
        public static implicit operator bool(QuestRecord obj)
        {
            return !(obj == null);
        }

        #endregion
    }
}
