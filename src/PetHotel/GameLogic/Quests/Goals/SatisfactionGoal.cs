/*
 * Quest goal settings that hold a satisfaction threshold. Unlike the other goals here, it uses a
 * SatisfactionGoalRecord, which remembers the enclosures already counted.
 */
using PetHotel.GameLogic.Quests.Controller;
using PetHotel.GameLogic.Quests.Records;
using UnityEngine;

namespace PetHotel.GameLogic.Quests.Goals
{
    [AddComponentMenu("Satisfaction")]
    public sealed class SatisfactionGoal : AbstractQuestGoal
    {
        /// <summary>
        /// Ranges from 0 to 4, defaulting to 3, and is compared with &gt;= against an enclosure's
        /// average satisfaction.
        /// </summary>
        [SerializeField]
        [Range(0, 4)]
        int satisfaction = 3;

        public SatisfactionGoal() : base()
        {
        }

        public int Satisfaction
        {
            get
            {
                return satisfaction;
            }
        }

        public override IQuestGoalController CreateController(QuestRecord questRecord, QuestGoalRecord record)
        {
            // Expects the SatisfactionGoalRecord built by CreateRecord; a record of any other type
            // reaches the controller as null.
            return new SatisfactionGoalController(questRecord, this, record as SatisfactionGoalRecord);
        }

        public override QuestGoalRecord CreateRecord(QuestRecord questRecord, int cycles = 0)
        {
            return new SatisfactionGoalRecord(questRecord, this);
        }
    }
}
