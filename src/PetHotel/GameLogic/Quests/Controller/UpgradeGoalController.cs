/*
 * Decides whether a progress event counts toward an UpgradeGoal. Each building counts once, and
 * only if it matches the goal's animal-type mask and has reached the target level; an accepted
 * building is stored in the goal record.
 */
using PetHotel.GameLogic.Quests.Goals;
using PetHotel.GameLogic.Quests.Records;
using PetHotel.GameLogic.World.Buildings;
using UnityEngine;

namespace PetHotel.GameLogic.Quests.Controller
{
    public class UpgradeGoalController : AbstractQuestGoalController<UpgradeGoalRecord, UpgradeGoal>
    {
        public UpgradeGoalController(QuestRecord questRecord, UpgradeGoal questGoal, UpgradeGoalRecord questGoalRecord)
            : base(questRecord, questGoal, questGoalRecord)
        {
        }

        public override bool CheckProgressEvent(QuestProgress progress)
        {
            bool result = base.CheckProgressEvent(progress);

            if (result)
            {
                BuildingRecord buildingRecord;
                progress.TryGetValue<BuildingRecord>("record", out buildingRecord);

                // A missing building record is rejected, and so is a building already counted.
                if (buildingRecord && !questGoalRecord.ContainsBuilding(buildingRecord))
                {
                    // A Type of 0 accepts any building. Otherwise the building's AnimalType flags
                    // must share at least one bit with the goal's mask.
                    result &= questGoal.Type == 0 || buildingRecord &&
                              (buildingRecord.Settings.AnimalType & questGoal.Type) != 0;

                    int currentLevel = buildingRecord.GetCurrentLevel();
                    // A TargetLevel of 0 lets any upgrade count. For example, TargetLevel 3
                    // rejects a building at level 2 and accepts one at level 3 or 4.
                    result &= questGoal.TargetLevel == 0 || currentLevel >= questGoal.TargetLevel;
                    if (result)
                    {
                        questGoalRecord.AddBuilding(buildingRecord);
                    }
                }
                else
                {
                    result = false;
                }
            }

            return result;
        }
    }
}
