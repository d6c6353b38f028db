/*
 * Quest goal settings for interactions. They hold a list of object names and an animal-type mask,
 * which an InteractionGoalController reads through ObjectNames and Type.
 */
using System;
using System.Collections.Generic;
using PetHotel.GameLogic.Animals;
using PetHotel.GameLogic.Quests.Controller;
using PetHotel.GameLogic.Quests.Records;
using UnityEngine;

namespace PetHotel.GameLogic.Quests.Goals
{
    [AddComponentMenu("Interaction")]
    public sealed class InteractionGoal : AbstractQuestGoal
    {
        /// <summary>
        /// Serialized under the singular name objectName but exposed as ObjectNames. Unity stores
        /// serialized data by field name, so renaming this field would drop saved values.
        /// </summary>
        [SerializeField]
        List<string> objectName;

        [SerializeField]
        [EnumFlagMask]
        AnimalType type = AnimalType.All;

        public InteractionGoal() : base()
        {
        }

        public List<string> ObjectNames
        {
            get
            {
                return objectName;
            }
        }

        public AnimalType Type
        {
            get
            {
                return type;
            }
        }

        public override IQuestGoalController CreateController(QuestRecord questRecord, QuestGoalRecord record)
        {
            return new InteractionGoalController(questRecord, this, record);
        }

        /// <summary>
        /// The cycles argument is ignored; a plain QuestGoalRecord holds the progress.
        /// </summary>
        public override QuestGoalRecord CreateRecord(QuestRecord questRecord, int cycles = 0)
        {
            return new QuestGoalRecord(questRecord, this);
        }
    }
}
