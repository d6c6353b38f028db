using PetHotel.GameLogic.Quests.Goals;
using PetHotel.GameLogic.Quests.Records;

namespace PetHotel.GameLogic.Quests.Controller
{
    /// <summary>
    /// Counts enclosure care actions. Parameters: "trigger" (string: "food", "water", "clean"
    /// or "treat") must equal the goal's trigger; "type" (AnimalType) of the enclosure's animals
    /// must match the goal's type.
    /// </summary>
    public class EnclosureGoalController : AbstractQuestGoalController<QuestGoalRecord, EnclosureGoal>
    {
        public EnclosureGoalController(QuestRecord questRecord, EnclosureGoal questGoal, QuestGoalRecord questGoalRecord)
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
