using PetHotel.GameLogic.Minigames;
using PetHotel.GameLogic.Quests.Goals;
using PetHotel.GameLogic.Quests.Records;

namespace PetHotel.GameLogic.Quests.Controller
{
    /// <summary>
    /// Counts played minigames. Parameters: "minigame" (MinigameSettings), the minigame played, must
    /// be the goal's minigame; "type" (AnimalType) of the animal
    /// played with must match the goal's type.
    /// </summary>
    public class MinigameGoalController : AbstractQuestGoalController<QuestGoalRecord, MinigameGoal>
    {
        public MinigameGoalController(QuestRecord questRecord, MinigameGoal questGoal, QuestGoalRecord questGoalRecord)
            : base(questRecord, questGoal, questGoalRecord)
        {
        }

        public override bool CheckProgressEvent(QuestProgress progress)
        {
            MinigameSettings minigame;
            progress.TryGetValue<MinigameSettings>("minigame", out minigame);
            return base.CheckProgressEvent(progress) && minigame && minigame == questGoal.Minigame &&
                   MatchesAnimalType(progress, questGoal.Type);
        }
    }
}
