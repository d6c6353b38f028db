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
        /// level.
        /// </summary>
        public override bool GetIsValid()
        {
            // Before the player is initialized the goal reports invalid, so chains skip the quest.
            if (LocalPlayer.Instance.IsInitialized)
            {
                // Unlike the controller, a type of 0 here matches no building, so the goal is then
                // invalid.
                var buildings = LocalPlayer.Instance.Record.Buildings.FindAll(b => (b.Settings.AnimalType & type) != 0);
                for (int i = 0; i < buildings.Count; i++)
                {
                    int currentLevel = buildings[i].GetCurrentLevel();
                    int maxLevel = buildings[i].GetMaxLevel();
                    // With TargetLevel 0 nothing is below it, so such a goal is invalid here.
                    if (currentLevel < maxLevel && currentLevel < TargetLevel)
                    {
                        return true;
                    }
                }
            }

            return false;
        }
    }
}
