/*
 * Quest goal settings for missions. They hold an animal-type mask and a trigger of accept, deny or
 * finish, which are handed to a MissionGoalController; progress is stored in a plain
 * QuestGoalRecord.
 */
using System;
using elbeRo.Attributes;
using PetHotel.GameLogic.Animals;
using PetHotel.GameLogic.Player;
using PetHotel.GameLogic.Quests.Controller;
using PetHotel.GameLogic.Quests.Records;
using PetHotel.GameLogic.World.Buildings;
using UnityEngine;

namespace PetHotel.GameLogic.Quests.Goals
{
    [AddComponentMenu("Mission")]
    public sealed class MissionGoal : AbstractQuestGoal
    {
        /// <summary>
        /// Unlike the masks on the Enclosure, Interaction and Minigame goals, this one has no
        /// initializer, so a new goal starts at the enum's zero value.
        /// </summary>
        [SerializeField]
        [EnumFlagMask]
        AnimalType type;

        /// <summary>
        /// The inspector limits the trigger to accept, deny or finish, with finish as the default.
        /// </summary>
        [SerializeField]
        [StringPopup(new string[] { "accept", "deny", "finish" })]
        string trigger = "finish";

        public MissionGoal() : base()
        {
        }
        
        public AnimalType Type
        {
            get
            {
                return type;
            }
        }

        public string Trigger
        {
            get
            {
                return trigger;
            }
        }

        public override IQuestGoalController CreateController(QuestRecord questRecord, QuestGoalRecord record)
        {
            return new MissionGoalController(questRecord, this, record);
        }

        public override QuestGoalRecord CreateRecord(QuestRecord questRecord, int cycles = 0)
        {
            return new QuestGoalRecord(questRecord, this);
        }
    }
}
