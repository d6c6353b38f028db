using PetHotel.GameLogic.Animals;
using PetHotel.GameLogic.Player;
using PetHotel.GameLogic.Quests.Controller;
using PetHotel.GameLogic.Quests.Records;
using PetHotel.GameLogic.World.Buildings;
using UnityEngine;

namespace PetHotel.GameLogic.Quests.Goals
{
    /// <summary>
    /// Goal counted when buildings are upgraded, each building once.
    /// </summary>
    [AddComponentMenu("Upgrade")]
    public sealed class UpgradeGoal : AbstractQuestGoal
    {
        [SerializeField]
        [EnumFlagMask]
        AnimalType type;

        [SerializeField]
        [Tooltip("0 means not target level, just upgrade")]
        int targetLevel;

        public UpgradeGoal() : base()
        {
        }

        public AnimalType Type
        {
            get
            {
                return type;
            }
        }

        public int TargetLevel
        {
            get
            {
                return targetLevel;
            }
        }

        public override IQuestGoalController CreateController(QuestRecord questRecord, QuestGoalRecord record)
        {
            // The record must be an UpgradeGoalRecord, as made by CreateRecord; another type
            // becomes null.
            return new UpgradeGoalController(questRecord, this, record as UpgradeGoalRecord);
        }

        public override QuestGoalRecord CreateRecord(QuestRecord questRecord, int cycles = 0)
        {
            return new UpgradeGoalRecord(questRecord, this);
        }

        /// <summary>
        /// Valid only while some matching building can still be upgraded and is below the target
        /// level, if one is set.
        /// </summary>
        public override bool GetIsValid()
        {
            // Before the player is initialized the goal reports invalid, so chains skip the quest.
            if (LocalPlayer.Instance.IsInitialized)
            {
                // As in the controller, a type of 0 matches any building.
                var buildings = LocalPlayer.Instance.Record.Buildings.FindAll(b => type == 0 || (b.Settings.AnimalType & type) != 0);
                for (int i = 0; i < buildings.Count; i++)
                {
                    int currentLevel = buildings[i].GetCurrentLevel();
                    int maxLevel = buildings[i].GetMaxLevel();
                    // TargetLevel 0 asks for any upgrade, so only the max level limits it.
                    if (currentLevel < maxLevel && (TargetLevel == 0 || currentLevel < TargetLevel))
                    {
                        return true;
                    }
                }
            }

            return false;
        }
    }
}
