/*
 * Quest goal settings for player-level events. A single TriggerType value selects the event, a
 * PlayerGoalController matches it, and progress uses a plain QuestGoalRecord.
 */
using PetHotel.GameLogic.Quests.Controller;
using PetHotel.GameLogic.Quests.Records;
using UnityEngine;

namespace PetHotel.GameLogic.Quests.Goals
{
    [AddComponentMenu("Player")]
    public sealed class PlayerGoal : AbstractQuestGoal
    {
        /// <summary>
        /// Unity serializes the enum as its integer value, so inserting or reordering members would
        /// change what saved assets mean.
        /// </summary>
        public enum TriggerType
        {
            AddCredits,
            RemoveCredits,
            MissionReward,
            DailySpin,
            DayCycle
        }

        /// <summary>
        /// Has no initializer, so a new goal starts at AddCredits, the first member.
        /// </summary>
        [SerializeField]
        TriggerType trigger;

        public PlayerGoal() : base()
        {
        }

        public TriggerType Trigger
        {
            get
            {
                return trigger;
            }
        }

        public override IQuestGoalController CreateController(QuestRecord questRecord, QuestGoalRecord record)
        {
            return new PlayerGoalController(questRecord, this, record);
        }

        public override QuestGoalRecord CreateRecord(QuestRecord questRecord, int cycles = 0)
        {
            return new QuestGoalRecord(questRecord, this);
        }
    }
}
