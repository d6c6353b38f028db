using System;
using System.Runtime.Serialization;
using PetHotel.GameLogic.Quests.Goals;
using UnityEngine;

namespace PetHotel.GameLogic.Quests.Records
{
    /// <summary>
    /// Save data of one goal of a quest: how many progress events it has counted.
    /// </summary>
    [Serializable]
    [DataContract]
    [KnownType(typeof(SatisfactionGoalRecord))]
    [KnownType(typeof(UpgradeGoalRecord))]
    public class QuestGoalRecord
    {
        #region Exposed

        /// <summary>
        /// The id of the goal asset.
        /// </summary>
        [DataMember]
        [SerializeField]
        private string goalId;

        /// <summary>
        /// The progress counted so far.
        /// </summary>
        [DataMember]
        [SerializeField]
        private int progress;

        #endregion

        #region Fields

        [NonSerialized]
        [IgnoreDataMember]
        private AbstractQuestGoal goal;

        #endregion

        #region Constructors

        public QuestGoalRecord(QuestRecord quest, AbstractQuestGoal goal)
        {
            goalId = goal.Id;
            this.goal = goal;
        }

        #endregion

        #region Properties

        [IgnoreDataMember]
        public string GoalId
        {
            get { return goalId; }
        }

        /// <summary>
        /// The progress counted so far, at most the goal's value.
        /// </summary>
        [IgnoreDataMember]
        public int Progress
        {
            get { return progress; }
        }

        /// <summary>
        /// The goal asset; not saved, so QuestRecord links it again after loading.
        /// </summary>
        [IgnoreDataMember]
        public AbstractQuestGoal Goal
        {
            get { return goal; }
            set { goal = value; }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Adds the amount; the progress never exceeds the goal's value.
        /// </summary>
        public void ReportProgress(int amount)
        {
            progress = Mathf.Min(progress + amount, goal.Value);
        }

        /// <summary>
        /// True when the progress has reached the goal's value.
        /// </summary>
        public bool GetIsFinished()
        {
            return progress >= goal.Value;
        }

        #endregion
    }
}
