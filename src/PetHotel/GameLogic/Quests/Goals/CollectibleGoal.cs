/*
 * Quest goal settings for collecting items. The goal holds a list of ItemSettings and pairs itself
 * with a CollectibleGoalController and a plain QuestGoalRecord.
 */
using System.Collections.Generic;
using elbeRo;
using PetHotel.GameLogic.Animals;
using PetHotel.GameLogic.Items;
using PetHotel.GameLogic.Quests.Controller;
using PetHotel.GameLogic.Quests.Records;
using UnityEngine;

namespace PetHotel.GameLogic.Quests.Goals
{
    [AddComponentMenu("Collectible")]
    public sealed class CollectibleGoal : AbstractQuestGoal
    {
        [SerializeField]
        [VerifyContiguous]
        List<ItemSettings> items;

        public CollectibleGoal() : base()
        {
        }

        /// <summary>
        /// Returns the serialized list itself, so changes made through it alter this asset.
        /// </summary>
        public List<ItemSettings> Items
        {
            get
            {
                return items;
            }
        }

        public override IQuestGoalController CreateController(QuestRecord questRecord, QuestGoalRecord record)
        {
            return new CollectibleGoalController(questRecord, this, record);
        }

        /// <summary>
        /// The cycles argument is not used; the record is always a plain QuestGoalRecord.
        /// </summary>
        public override QuestGoalRecord CreateRecord(QuestRecord questRecord, int cycles = 0)
        {
            return new QuestGoalRecord(questRecord, this);
        }
    }
}
