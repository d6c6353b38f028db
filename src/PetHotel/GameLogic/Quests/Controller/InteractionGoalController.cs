using PetHotel.GameLogic.Quests.Goals;
using PetHotel.GameLogic.Quests.Records;

namespace PetHotel.GameLogic.Quests.Controller
{
    /// <summary>
    /// Counts interactions with named objects. Parameters: "name" (string), the name of the object
    /// interacted with, must be one of the goal's object names; "type" (AnimalType) must match the
    /// goal's type.
    /// </summary>
    public class InteractionGoalController : AbstractQuestGoalController<QuestGoalRecord, InteractionGoal>
    {
        public InteractionGoalController(QuestRecord questRecord, InteractionGoal questGoal, QuestGoalRecord questGoalRecord)
            : base(questRecord, questGoal, questGoalRecord)
        {
        }

        public override bool CheckProgressEvent(QuestProgress progress)
        {
            string name;
            progress.TryGetValue<string>("name", out name);
            return base.CheckProgressEvent(progress) && questGoal.ObjectNames != null &&
                   questGoal.ObjectNames.Contains(name) && MatchesAnimalType(progress, questGoal.Type);
        }
    }
}
