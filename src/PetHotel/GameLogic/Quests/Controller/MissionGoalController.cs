using PetHotel.GameLogic.Quests.Goals;
using PetHotel.GameLogic.Quests.Records;

namespace PetHotel.GameLogic.Quests.Controller
{
    /// <summary>
    /// Counts mission actions. Parameters: "trigger" (string: "accept", "deny" or "finish") must
    /// equal the goal's trigger; "type" (AnimalType) of the mission's animals must match the goal's
    /// type. MissionManager sends "accept" and "deny".
    /// </summary>
    public class MissionGoalController : AbstractQuestGoalController<QuestGoalRecord, MissionGoal>
    {
        public MissionGoalController(QuestRecord questRecord, MissionGoal questGoal, QuestGoalRecord questGoalRecord)
            : base(questRecord, questGoal, questGoalRecord)
        {
        }

        public override bool CheckProgressEvent(QuestProgress progress)
        {
            // Other goal types send "trigger" as another type, so the goal type is checked first.
            string trigger;
            return base.CheckProgressEvent(progress) && progress.TryGetValue<string>("trigger", out trigger) &&
                   trigger == questGoal.Trigger && MatchesAnimalType(progress, questGoal.Type);
        }
    }
}
