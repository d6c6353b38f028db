/*
 * Quest goal settings for enclosure care. They hold an animal-type mask and a trigger name, and an
 * EnclosureGoalController reads them through Type and Trigger; progress is kept in a plain
 * QuestGoalRecord.
 */
using System;
using elbeRo.Attributes;
using PetHotel.GameLogic.Animals;
using PetHotel.GameLogic.Quests.Controller;
using PetHotel.GameLogic.Quests.Records;
using PetHotel.GameLogic.World.Buildings;
using UnityEngine;

namespace PetHotel.GameLogic.Quests.Goals
{
    [AddComponentMenu("Enclosure")]
    public sealed class EnclosureGoal : AbstractQuestGoal
    {
        /// <summary>
        /// Defaults to AnimalType.All and is edited in the inspector as a flag mask.
        /// </summary>
        [EnumFlagMask]
        [SerializeField]
        AnimalType type = AnimalType.All;

        /// <summary>
        /// The inspector offers only food, water, clean or treat, with food as the default.
        /// </summary>
        [SerializeField]
        [StringPopup(new string[] { "food", "water", "clean", "treat" })]
        string trigger = "food";

        public EnclosureGoal() : base()
        {
        }

        public string Trigger
        {
            get
            {
                return trigger;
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
            return new EnclosureGoalController(questRecord, this, record);
        }

        /// <summary>
        /// The cycles argument is ignored.
        /// </summary>
        public override QuestGoalRecord CreateRecord(QuestRecord questRecord, int cycles = 0)
        {
            return new QuestGoalRecord(questRecord, this);
        }
    }
}
