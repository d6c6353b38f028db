/*
 * Quest goal settings that name one minigame and an animal-type mask. A MinigameGoalController
 * reads them through Minigame and Type, and progress lives in a plain QuestGoalRecord.
 */
using PetHotel.GameLogic.Animals;
using PetHotel.GameLogic.Player;
using PetHotel.GameLogic.Quests.Controller;
using PetHotel.GameLogic.Quests.Records;
using PetHotel.GameLogic.World.Buildings;
using PetHotel.GameLogic.Minigames;
using UnityEngine;

namespace PetHotel.GameLogic.Quests.Goals
{
    [AddComponentMenu("Minigame")]
    public sealed class MinigameGoal : AbstractQuestGoal
    {
        /// <summary>
        /// Has no initializer, so it stays null until a minigame settings asset is assigned in the
        /// inspector.
        /// </summary>
        [SerializeField]
        MinigameSettings minigame;

        /// <summary>
        /// Defaults to AnimalType.All and is edited as a flag mask.
        /// </summary>
        [EnumFlagMask]
        [SerializeField]
        AnimalType type = AnimalType.All;
        
        public MinigameGoal() : base()
        {            
        }

        public MinigameSettings Minigame
        {
            get
            {
                return minigame;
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
            return new MinigameGoalController(questRecord, this, record);
        }

        /// <summary>
        /// The cycles argument is not used.
        /// </summary>
        public override QuestGoalRecord CreateRecord(QuestRecord questRecord, int cycles = 0)
        {
            return new QuestGoalRecord(questRecord, this);
        }
    }
}
