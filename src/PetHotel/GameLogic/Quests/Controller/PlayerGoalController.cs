using PetHotel.GameLogic.Quests.Goals;
using PetHotel.GameLogic.Quests.Records;

namespace PetHotel.GameLogic.Quests.Controller
{
    /// <summary>
    /// Counts player events. Parameter: "trigger" (PlayerGoal.TriggerType) must equal the goal's
    /// trigger. PlayerRecord sends AddCredits, RemoveCredits and DayCycle.
    /// </summary>
    public class PlayerGoalController : AbstractQuestGoalController<QuestGoalRecord, PlayerGoal>
    {
        public PlayerGoalController(QuestRecord questRecord, PlayerGoal questGoal, QuestGoalRecord questGoalRecord)
            : base(questRecord, questGoal, questGoalRecord)
        {
        }

        public override bool CheckProgressEvent(QuestProgress progress)
        {
            PlayerGoal.TriggerType trigger;
            return base.CheckProgressEvent(progress) &&
                   progress.TryGetValue<PlayerGoal.TriggerType>("trigger", out trigger) &&
                   trigger == questGoal.Trigger;
        }
    }
}
